using System.Drawing;
using System.Windows.Forms;
using ATSIICore.Targets;
using AlraLio.UI;
using AlraLio.UI.Scalable.Control;

namespace ATSIICore.UI.TargetPanels
{
    public partial class PnlTargetOverprint
    {
        private PnlFilterSelector m_pnlFilterSelector;
        private PnlTarTolDataWidget m_pnlTarTolDensity;
        private PnlEditableLABWidget m_pnlTarTolLAB;
        private ScalableLabel m_lblDensity;
        private ScalableLabel m_lblColor;
        private PnlTarTolDataWidget m_pnlTarTolHueError;
        private ScalableLabel m_lblHueError;
        private PnlTarTolDataWidget m_pnlTarTolTrap;
        private ScalableLabel m_lblTrap;
        private ScalableLabel m_lblGrayness;
        private PnlTarTolDataWidget m_pnlTarTolGrayness;
        private PnlTarTolDataWidget m_pnlTarTolDeltaE;
        private ScalableLabel m_lblOverprint;
        private BtnInkWell m_InkWell1;
        private ScalableLabel m_lblInkName1;
        private ScalableLabel m_lblInkName2;
        private BtnInkWell m_InkWell2;
        private ScalableLabel m_lblInkName3;
        private BtnInkWell m_InkWellOverprint;
        private ScalableLabel m_lblDeltaE;
        private TargetOverprint m_targetOverprint;
        private ScalableLabel m_lblTolerances;
        private ScalableLabel m_lblTargets;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PnlTargetOverprint));
            this.m_lblTolerances = new ScalableLabel();
            this.m_pnlFilterSelector = new PnlFilterSelector();
            this.m_InkWell1 = new BtnInkWell();
            this.m_pnlTarTolDensity = new PnlTarTolDataWidget();
            this.m_pnlTarTolLAB = new PnlEditableLABWidget();
            this.m_pnlTarTolHueError = new PnlTarTolDataWidget();
            this.m_lblHueError = new ScalableLabel();
            this.m_lblDensity = new ScalableLabel();
            this.m_lblColor = new ScalableLabel();
            this.m_lblInkName1 = new ScalableLabel();
            this.m_pnlTarTolTrap = new PnlTarTolDataWidget();
            this.m_lblTrap = new ScalableLabel();
            this.m_lblGrayness = new ScalableLabel();
            this.m_pnlTarTolGrayness = new PnlTarTolDataWidget();
            this.m_pnlTarTolDeltaE = new PnlTarTolDataWidget();
            this.m_lblDeltaE = new ScalableLabel();
            this.m_lblOverprint = new ScalableLabel();
            this.m_lblInkName2 = new ScalableLabel();
            this.m_InkWell2 = new BtnInkWell();
            this.m_lblInkName3 = new ScalableLabel();
            this.m_InkWellOverprint = new BtnInkWell();
            this.m_lblTargets = new ScalableLabel();
            this.SuspendLayout();
            // 
            // m_lblTolerances
            // 
            this.m_lblTolerances.AccessibleDescription = resources.GetString("m_lblTolerances.AccessibleDescription");
            this.m_lblTolerances.AccessibleName = resources.GetString("m_lblTolerances.AccessibleName");
            this.m_lblTolerances.Anchor = ((AnchorStyles)(resources.GetObject("m_lblTolerances.Anchor")));
            this.m_lblTolerances.AutoSize = ((bool)(resources.GetObject("m_lblTolerances.AutoSize")));
            this.m_lblTolerances.BackColor = Color.Transparent;
            this.m_lblTolerances.BorderColor = Color.Red;
            this.m_lblTolerances.CausesValidation = false;
            this.m_lblTolerances.Dock = ((DockStyle)(resources.GetObject("m_lblTolerances.Dock")));
            this.m_lblTolerances.Enabled = ((bool)(resources.GetObject("m_lblTolerances.Enabled")));
            this.m_lblTolerances.Font = ((Font)(resources.GetObject("m_lblTolerances.Font")));
            this.m_lblTolerances.ForeColor = Color.Black;
            this.m_lblTolerances.Image = ((Image)(resources.GetObject("m_lblTolerances.Image")));
            this.m_lblTolerances.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblTolerances.ImageAlign")));
            this.m_lblTolerances.ImageIndex = ((int)(resources.GetObject("m_lblTolerances.ImageIndex")));
            this.m_lblTolerances.ImeMode = ((ImeMode)(resources.GetObject("m_lblTolerances.ImeMode")));
            this.m_lblTolerances.Location = ((Point)(resources.GetObject("m_lblTolerances.Location")));
            this.m_lblTolerances.Name = "m_lblTolerances";
            this.m_lblTolerances.PaintBorder = false;
            this.m_lblTolerances.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblTolerances.RightToLeft")));
            this.m_lblTolerances.Size = ((Size)(resources.GetObject("m_lblTolerances.Size")));
            this.m_lblTolerances.TabIndex = ((int)(resources.GetObject("m_lblTolerances.TabIndex")));
            this.m_lblTolerances.Text = resources.GetString("m_lblTolerances.Text");
            this.m_lblTolerances.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblTolerances.TextAlign")));
            this.m_lblTolerances.Visible = ((bool)(resources.GetObject("m_lblTolerances.Visible")));
            this.m_lblTolerances.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblTolerances.AlraLioFontSizeString = resources.GetString("m_lblTolerances.AlraLioFontSizeString");
            this.m_lblTolerances.AlraLioFontType = ((EFontType)(0));
            // 
            // m_pnlFilterSelector
            // 
            this.m_pnlFilterSelector.AccessibleDescription = resources.GetString("m_pnlFilterSelector.AccessibleDescription");
            this.m_pnlFilterSelector.AccessibleName = resources.GetString("m_pnlFilterSelector.AccessibleName");
            this.m_pnlFilterSelector.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlFilterSelector.Anchor")));
            this.m_pnlFilterSelector.AutoScroll = ((bool)(resources.GetObject("m_pnlFilterSelector.AutoScroll")));
            this.m_pnlFilterSelector.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlFilterSelector.AutoScrollMargin")));
            this.m_pnlFilterSelector.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlFilterSelector.AutoScrollMinSize")));
            this.m_pnlFilterSelector.BackColor = Color.Transparent;
            this.m_pnlFilterSelector.BackgroundImage = ((Image)(resources.GetObject("m_pnlFilterSelector.BackgroundImage")));
            this.m_pnlFilterSelector.BackGroundImageSelected = null;
            this.m_pnlFilterSelector.BackGroundImageUnSelected = null;
            this.m_pnlFilterSelector.Dock = ((DockStyle)(resources.GetObject("m_pnlFilterSelector.Dock")));
            this.m_pnlFilterSelector.Enabled = ((bool)(resources.GetObject("m_pnlFilterSelector.Enabled")));
            this.m_pnlFilterSelector.Font = ((Font)(resources.GetObject("m_pnlFilterSelector.Font")));
            this.m_pnlFilterSelector.ImeMode = ((ImeMode)(resources.GetObject("m_pnlFilterSelector.ImeMode")));
            this.m_pnlFilterSelector.Location = ((Point)(resources.GetObject("m_pnlFilterSelector.Location")));
            this.m_pnlFilterSelector.Name = "m_pnlFilterSelector";
            this.m_pnlFilterSelector.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlFilterSelector.RightToLeft")));
            this.m_pnlFilterSelector.Selected = false;
            this.m_pnlFilterSelector.Size = ((Size)(resources.GetObject("m_pnlFilterSelector.Size")));
            this.m_pnlFilterSelector.TabIndex = ((int)(resources.GetObject("m_pnlFilterSelector.TabIndex")));
            this.m_pnlFilterSelector.Visible = ((bool)(resources.GetObject("m_pnlFilterSelector.Visible")));
            // 
            // m_InkWell1
            // 
            this.m_InkWell1.AccessibleDescription = resources.GetString("m_InkWell1.AccessibleDescription");
            this.m_InkWell1.AccessibleName = resources.GetString("m_InkWell1.AccessibleName");
            this.m_InkWell1.AllowSelection = false;
            this.m_InkWell1.Anchor = ((AnchorStyles)(resources.GetObject("m_InkWell1.Anchor")));
            this.m_InkWell1.BackColor = Color.Transparent;
            this.m_InkWell1.BackgroundImage = ((Image)(resources.GetObject("m_InkWell1.BackgroundImage")));
            this.m_InkWell1.ColorName = "";
            this.m_InkWell1.Dock = ((DockStyle)(resources.GetObject("m_InkWell1.Dock")));
            this.m_InkWell1.Enabled = ((bool)(resources.GetObject("m_InkWell1.Enabled")));
            this.m_InkWell1.Font = ((Font)(resources.GetObject("m_InkWell1.Font")));
            this.m_InkWell1.Icon = null;
            this.m_InkWell1.IconLocation = new Point(0, 0);
            this.m_InkWell1.IconSize = new Size(0, 0);
            this.m_InkWell1.ImeMode = ((ImeMode)(resources.GetObject("m_InkWell1.ImeMode")));
            this.m_InkWell1.InActive = false;
            this.m_InkWell1.InkColor = Color.LightGray;
            this.m_InkWell1.Location = ((Point)(resources.GetObject("m_InkWell1.Location")));
            this.m_InkWell1.Name = "m_InkWell1";
            this.m_InkWell1.RightToLeft = ((RightToLeft)(resources.GetObject("m_InkWell1.RightToLeft")));
            this.m_InkWell1.Selected = false;
            this.m_InkWell1.ShowInkWellLabel = false;
            this.m_InkWell1.Size = ((Size)(resources.GetObject("m_InkWell1.Size")));
            this.m_InkWell1.TabIndex = ((int)(resources.GetObject("m_InkWell1.TabIndex")));
            this.m_InkWell1.Text = resources.GetString("m_InkWell1.Text");
            this.m_InkWell1.TextCentered = ((bool)(resources.GetObject("m_InkWell1.TextCentered")));
            this.m_InkWell1.TextXOffset = ((int)(resources.GetObject("m_InkWell1.TextXOffset")));
            this.m_InkWell1.TransparentColor = Color.FromArgb(255, 0, 0);
            this.m_InkWell1.Visible = ((bool)(resources.GetObject("m_InkWell1.Visible")));
            this.m_InkWell1.AlraLioFontSize = ((EFontSize)(6));
            this.m_InkWell1.AlraLioFontSizeString = resources.GetString("m_InkWell1.AlraLioFontSizeString");
            this.m_InkWell1.AlraLioFontStyle = ((EFontStyle)(0));
            this.m_InkWell1.AlraLioFontType = ((EFontType)(1));
            // 
            // m_pnlTarTolDensity
            // 
            this.m_pnlTarTolDensity.AccessibleDescription = resources.GetString("m_pnlTarTolDensity.AccessibleDescription");
            this.m_pnlTarTolDensity.AccessibleName = resources.GetString("m_pnlTarTolDensity.AccessibleName");
            this.m_pnlTarTolDensity.ActionToleranceEditable = true;
            this.m_pnlTarTolDensity.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlTarTolDensity.Anchor")));
            this.m_pnlTarTolDensity.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolDensity.AutoScroll")));
            this.m_pnlTarTolDensity.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlTarTolDensity.AutoScrollMargin")));
            this.m_pnlTarTolDensity.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlTarTolDensity.AutoScrollMinSize")));
            this.m_pnlTarTolDensity.BackColor = Color.Transparent;
            this.m_pnlTarTolDensity.BackgroundImage = ((Image)(resources.GetObject("m_pnlTarTolDensity.BackgroundImage")));
            this.m_pnlTarTolDensity.BackGroundImageSelected = null;
            this.m_pnlTarTolDensity.BackGroundImageUnSelected = null;
            this.m_pnlTarTolDensity.BorderColorTarget = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolDensity.ControlToleranceEditable = true;
            this.m_pnlTarTolDensity.Dock = ((DockStyle)(resources.GetObject("m_pnlTarTolDensity.Dock")));
            this.m_pnlTarTolDensity.Enabled = ((bool)(resources.GetObject("m_pnlTarTolDensity.Enabled")));
            this.m_pnlTarTolDensity.Font = ((Font)(resources.GetObject("m_pnlTarTolDensity.Font")));
            this.m_pnlTarTolDensity.ForeColor = Color.Black;
            this.m_pnlTarTolDensity.ImeMode = ((ImeMode)(resources.GetObject("m_pnlTarTolDensity.ImeMode")));
            this.m_pnlTarTolDensity.Location = ((Point)(resources.GetObject("m_pnlTarTolDensity.Location")));
            this.m_pnlTarTolDensity.Name = "m_pnlTarTolDensity";
            this.m_pnlTarTolDensity.PaintBorderActionTolerance = true;
            this.m_pnlTarTolDensity.PaintBorderControlTolerance = true;
            this.m_pnlTarTolDensity.PaintBorderTarget = true;
            this.m_pnlTarTolDensity.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlTarTolDensity.RightToLeft")));
            this.m_pnlTarTolDensity.Selected = false;
            this.m_pnlTarTolDensity.Size = ((Size)(resources.GetObject("m_pnlTarTolDensity.Size")));
            this.m_pnlTarTolDensity.TabIndex = ((int)(resources.GetObject("m_pnlTarTolDensity.TabIndex")));
            this.m_pnlTarTolDensity.Visible = ((bool)(resources.GetObject("m_pnlTarTolDensity.Visible")));
            // 
            // m_pnlTarTolLAB
            // 
            this.m_pnlTarTolLAB.AccessibleDescription = resources.GetString("m_pnlTarTolLAB.AccessibleDescription");
            this.m_pnlTarTolLAB.AccessibleName = resources.GetString("m_pnlTarTolLAB.AccessibleName");
            this.m_pnlTarTolLAB.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlTarTolLAB.Anchor")));
            this.m_pnlTarTolLAB.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolLAB.AutoScroll")));
            this.m_pnlTarTolLAB.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlTarTolLAB.AutoScrollMargin")));
            this.m_pnlTarTolLAB.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlTarTolLAB.AutoScrollMinSize")));
            this.m_pnlTarTolLAB.BackColor = Color.Transparent;
            this.m_pnlTarTolLAB.BackgroundImage = ((Image)(resources.GetObject("m_pnlTarTolLAB.BackgroundImage")));
            this.m_pnlTarTolLAB.BackGroundImageSelected = null;
            this.m_pnlTarTolLAB.BackGroundImageUnSelected = null;
            this.m_pnlTarTolLAB.BorderColora = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolLAB.BorderColorb = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolLAB.BorderColorL = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolLAB.Dock = ((DockStyle)(resources.GetObject("m_pnlTarTolLAB.Dock")));
            this.m_pnlTarTolLAB.Enabled = ((bool)(resources.GetObject("m_pnlTarTolLAB.Enabled")));
            this.m_pnlTarTolLAB.Font = ((Font)(resources.GetObject("m_pnlTarTolLAB.Font")));
            this.m_pnlTarTolLAB.ForeColor = Color.Black;
            this.m_pnlTarTolLAB.ImeMode = ((ImeMode)(resources.GetObject("m_pnlTarTolLAB.ImeMode")));
            this.m_pnlTarTolLAB.Location = ((Point)(resources.GetObject("m_pnlTarTolLAB.Location")));
            this.m_pnlTarTolLAB.Name = "m_pnlTarTolLAB";
            this.m_pnlTarTolLAB.PaintBordera = false;
            this.m_pnlTarTolLAB.PaintBorderb = false;
            this.m_pnlTarTolLAB.PaintBorderL = false;
            this.m_pnlTarTolLAB.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlTarTolLAB.RightToLeft")));
            this.m_pnlTarTolLAB.Selected = false;
            this.m_pnlTarTolLAB.Size = ((Size)(resources.GetObject("m_pnlTarTolLAB.Size")));
            this.m_pnlTarTolLAB.TabIndex = ((int)(resources.GetObject("m_pnlTarTolLAB.TabIndex")));
            this.m_pnlTarTolLAB.Visible = ((bool)(resources.GetObject("m_pnlTarTolLAB.Visible")));
            // 
            // m_pnlTarTolHueError
            // 
            this.m_pnlTarTolHueError.AccessibleDescription = resources.GetString("m_pnlTarTolHueError.AccessibleDescription");
            this.m_pnlTarTolHueError.AccessibleName = resources.GetString("m_pnlTarTolHueError.AccessibleName");
            this.m_pnlTarTolHueError.ActionToleranceEditable = true;
            this.m_pnlTarTolHueError.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlTarTolHueError.Anchor")));
            this.m_pnlTarTolHueError.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolHueError.AutoScroll")));
            this.m_pnlTarTolHueError.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlTarTolHueError.AutoScrollMargin")));
            this.m_pnlTarTolHueError.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlTarTolHueError.AutoScrollMinSize")));
            this.m_pnlTarTolHueError.BackColor = Color.Transparent;
            this.m_pnlTarTolHueError.BackgroundImage = ((Image)(resources.GetObject("m_pnlTarTolHueError.BackgroundImage")));
            this.m_pnlTarTolHueError.BackGroundImageSelected = null;
            this.m_pnlTarTolHueError.BackGroundImageUnSelected = null;
            this.m_pnlTarTolHueError.BorderColorTarget = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolHueError.ControlToleranceEditable = true;
            this.m_pnlTarTolHueError.Dock = ((DockStyle)(resources.GetObject("m_pnlTarTolHueError.Dock")));
            this.m_pnlTarTolHueError.Enabled = ((bool)(resources.GetObject("m_pnlTarTolHueError.Enabled")));
            this.m_pnlTarTolHueError.Font = ((Font)(resources.GetObject("m_pnlTarTolHueError.Font")));
            this.m_pnlTarTolHueError.ForeColor = Color.Black;
            this.m_pnlTarTolHueError.ImeMode = ((ImeMode)(resources.GetObject("m_pnlTarTolHueError.ImeMode")));
            this.m_pnlTarTolHueError.Location = ((Point)(resources.GetObject("m_pnlTarTolHueError.Location")));
            this.m_pnlTarTolHueError.Name = "m_pnlTarTolHueError";
            this.m_pnlTarTolHueError.PaintBorderActionTolerance = true;
            this.m_pnlTarTolHueError.PaintBorderControlTolerance = true;
            this.m_pnlTarTolHueError.PaintBorderTarget = true;
            this.m_pnlTarTolHueError.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlTarTolHueError.RightToLeft")));
            this.m_pnlTarTolHueError.Selected = false;
            this.m_pnlTarTolHueError.Size = ((Size)(resources.GetObject("m_pnlTarTolHueError.Size")));
            this.m_pnlTarTolHueError.TabIndex = ((int)(resources.GetObject("m_pnlTarTolHueError.TabIndex")));
            this.m_pnlTarTolHueError.Visible = ((bool)(resources.GetObject("m_pnlTarTolHueError.Visible")));
            // 
            // m_lblHueError
            // 
            this.m_lblHueError.AccessibleDescription = resources.GetString("m_lblHueError.AccessibleDescription");
            this.m_lblHueError.AccessibleName = resources.GetString("m_lblHueError.AccessibleName");
            this.m_lblHueError.Anchor = ((AnchorStyles)(resources.GetObject("m_lblHueError.Anchor")));
            this.m_lblHueError.AutoSize = ((bool)(resources.GetObject("m_lblHueError.AutoSize")));
            this.m_lblHueError.BackColor = Color.Transparent;
            this.m_lblHueError.BorderColor = Color.Red;
            this.m_lblHueError.CausesValidation = false;
            this.m_lblHueError.Dock = ((DockStyle)(resources.GetObject("m_lblHueError.Dock")));
            this.m_lblHueError.Enabled = ((bool)(resources.GetObject("m_lblHueError.Enabled")));
            this.m_lblHueError.Font = ((Font)(resources.GetObject("m_lblHueError.Font")));
            this.m_lblHueError.ForeColor = Color.Black;
            this.m_lblHueError.Image = ((Image)(resources.GetObject("m_lblHueError.Image")));
            this.m_lblHueError.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblHueError.ImageAlign")));
            this.m_lblHueError.ImageIndex = ((int)(resources.GetObject("m_lblHueError.ImageIndex")));
            this.m_lblHueError.ImeMode = ((ImeMode)(resources.GetObject("m_lblHueError.ImeMode")));
            this.m_lblHueError.Location = ((Point)(resources.GetObject("m_lblHueError.Location")));
            this.m_lblHueError.Name = "m_lblHueError";
            this.m_lblHueError.PaintBorder = false;
            this.m_lblHueError.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblHueError.RightToLeft")));
            this.m_lblHueError.Size = ((Size)(resources.GetObject("m_lblHueError.Size")));
            this.m_lblHueError.TabIndex = ((int)(resources.GetObject("m_lblHueError.TabIndex")));
            this.m_lblHueError.Text = resources.GetString("m_lblHueError.Text");
            this.m_lblHueError.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblHueError.TextAlign")));
            this.m_lblHueError.Visible = ((bool)(resources.GetObject("m_lblHueError.Visible")));
            this.m_lblHueError.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblHueError.AlraLioFontSizeString = resources.GetString("m_lblHueError.AlraLioFontSizeString");
            this.m_lblHueError.AlraLioFontType = ((EFontType)(0));
            // 
            // m_lblDensity
            // 
            this.m_lblDensity.AccessibleDescription = resources.GetString("m_lblDensity.AccessibleDescription");
            this.m_lblDensity.AccessibleName = resources.GetString("m_lblDensity.AccessibleName");
            this.m_lblDensity.Anchor = ((AnchorStyles)(resources.GetObject("m_lblDensity.Anchor")));
            this.m_lblDensity.AutoSize = ((bool)(resources.GetObject("m_lblDensity.AutoSize")));
            this.m_lblDensity.BackColor = Color.Transparent;
            this.m_lblDensity.BorderColor = Color.Red;
            this.m_lblDensity.CausesValidation = false;
            this.m_lblDensity.Dock = ((DockStyle)(resources.GetObject("m_lblDensity.Dock")));
            this.m_lblDensity.Enabled = ((bool)(resources.GetObject("m_lblDensity.Enabled")));
            this.m_lblDensity.Font = ((Font)(resources.GetObject("m_lblDensity.Font")));
            this.m_lblDensity.ForeColor = Color.Black;
            this.m_lblDensity.Image = ((Image)(resources.GetObject("m_lblDensity.Image")));
            this.m_lblDensity.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblDensity.ImageAlign")));
            this.m_lblDensity.ImageIndex = ((int)(resources.GetObject("m_lblDensity.ImageIndex")));
            this.m_lblDensity.ImeMode = ((ImeMode)(resources.GetObject("m_lblDensity.ImeMode")));
            this.m_lblDensity.Location = ((Point)(resources.GetObject("m_lblDensity.Location")));
            this.m_lblDensity.Name = "m_lblDensity";
            this.m_lblDensity.PaintBorder = false;
            this.m_lblDensity.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblDensity.RightToLeft")));
            this.m_lblDensity.Size = ((Size)(resources.GetObject("m_lblDensity.Size")));
            this.m_lblDensity.TabIndex = ((int)(resources.GetObject("m_lblDensity.TabIndex")));
            this.m_lblDensity.Text = resources.GetString("m_lblDensity.Text");
            this.m_lblDensity.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblDensity.TextAlign")));
            this.m_lblDensity.Visible = ((bool)(resources.GetObject("m_lblDensity.Visible")));
            this.m_lblDensity.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblDensity.AlraLioFontSizeString = resources.GetString("m_lblDensity.AlraLioFontSizeString");
            this.m_lblDensity.AlraLioFontType = ((EFontType)(0));
            // 
            // m_lblColor
            // 
            this.m_lblColor.AccessibleDescription = resources.GetString("m_lblColor.AccessibleDescription");
            this.m_lblColor.AccessibleName = resources.GetString("m_lblColor.AccessibleName");
            this.m_lblColor.Anchor = ((AnchorStyles)(resources.GetObject("m_lblColor.Anchor")));
            this.m_lblColor.AutoSize = ((bool)(resources.GetObject("m_lblColor.AutoSize")));
            this.m_lblColor.BackColor = Color.Transparent;
            this.m_lblColor.BorderColor = Color.Red;
            this.m_lblColor.CausesValidation = false;
            this.m_lblColor.Dock = ((DockStyle)(resources.GetObject("m_lblColor.Dock")));
            this.m_lblColor.Enabled = ((bool)(resources.GetObject("m_lblColor.Enabled")));
            this.m_lblColor.Font = ((Font)(resources.GetObject("m_lblColor.Font")));
            this.m_lblColor.ForeColor = Color.Black;
            this.m_lblColor.Image = ((Image)(resources.GetObject("m_lblColor.Image")));
            this.m_lblColor.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblColor.ImageAlign")));
            this.m_lblColor.ImageIndex = ((int)(resources.GetObject("m_lblColor.ImageIndex")));
            this.m_lblColor.ImeMode = ((ImeMode)(resources.GetObject("m_lblColor.ImeMode")));
            this.m_lblColor.Location = ((Point)(resources.GetObject("m_lblColor.Location")));
            this.m_lblColor.Name = "m_lblColor";
            this.m_lblColor.PaintBorder = false;
            this.m_lblColor.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblColor.RightToLeft")));
            this.m_lblColor.Size = ((Size)(resources.GetObject("m_lblColor.Size")));
            this.m_lblColor.TabIndex = ((int)(resources.GetObject("m_lblColor.TabIndex")));
            this.m_lblColor.Text = resources.GetString("m_lblColor.Text");
            this.m_lblColor.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblColor.TextAlign")));
            this.m_lblColor.Visible = ((bool)(resources.GetObject("m_lblColor.Visible")));
            this.m_lblColor.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblColor.AlraLioFontSizeString = resources.GetString("m_lblColor.AlraLioFontSizeString");
            this.m_lblColor.AlraLioFontType = ((EFontType)(0));
            // 
            // m_lblInkName1
            // 
            this.m_lblInkName1.AccessibleDescription = resources.GetString("m_lblInkName1.AccessibleDescription");
            this.m_lblInkName1.AccessibleName = resources.GetString("m_lblInkName1.AccessibleName");
            this.m_lblInkName1.Anchor = ((AnchorStyles)(resources.GetObject("m_lblInkName1.Anchor")));
            this.m_lblInkName1.AutoSize = ((bool)(resources.GetObject("m_lblInkName1.AutoSize")));
            this.m_lblInkName1.BackColor = Color.Transparent;
            this.m_lblInkName1.BorderColor = Color.Red;
            this.m_lblInkName1.CausesValidation = false;
            this.m_lblInkName1.Dock = ((DockStyle)(resources.GetObject("m_lblInkName1.Dock")));
            this.m_lblInkName1.Enabled = ((bool)(resources.GetObject("m_lblInkName1.Enabled")));
            this.m_lblInkName1.Font = ((Font)(resources.GetObject("m_lblInkName1.Font")));
            this.m_lblInkName1.ForeColor = Color.Black;
            this.m_lblInkName1.Image = ((Image)(resources.GetObject("m_lblInkName1.Image")));
            this.m_lblInkName1.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblInkName1.ImageAlign")));
            this.m_lblInkName1.ImageIndex = ((int)(resources.GetObject("m_lblInkName1.ImageIndex")));
            this.m_lblInkName1.ImeMode = ((ImeMode)(resources.GetObject("m_lblInkName1.ImeMode")));
            this.m_lblInkName1.Location = ((Point)(resources.GetObject("m_lblInkName1.Location")));
            this.m_lblInkName1.Name = "m_lblInkName1";
            this.m_lblInkName1.PaintBorder = false;
            this.m_lblInkName1.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblInkName1.RightToLeft")));
            this.m_lblInkName1.Size = ((Size)(resources.GetObject("m_lblInkName1.Size")));
            this.m_lblInkName1.TabIndex = ((int)(resources.GetObject("m_lblInkName1.TabIndex")));
            this.m_lblInkName1.Text = resources.GetString("m_lblInkName1.Text");
            this.m_lblInkName1.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblInkName1.TextAlign")));
            this.m_lblInkName1.Visible = ((bool)(resources.GetObject("m_lblInkName1.Visible")));
            this.m_lblInkName1.AlraLioFontSize = ((EFontSize)(5));
            this.m_lblInkName1.AlraLioFontSizeString = resources.GetString("m_lblInkName1.AlraLioFontSizeString");
            this.m_lblInkName1.AlraLioFontType = ((EFontType)(0));
            // 
            // m_pnlTarTolTrap
            // 
            this.m_pnlTarTolTrap.AccessibleDescription = resources.GetString("m_pnlTarTolTrap.AccessibleDescription");
            this.m_pnlTarTolTrap.AccessibleName = resources.GetString("m_pnlTarTolTrap.AccessibleName");
            this.m_pnlTarTolTrap.ActionToleranceEditable = true;
            this.m_pnlTarTolTrap.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlTarTolTrap.Anchor")));
            this.m_pnlTarTolTrap.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolTrap.AutoScroll")));
            this.m_pnlTarTolTrap.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlTarTolTrap.AutoScrollMargin")));
            this.m_pnlTarTolTrap.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlTarTolTrap.AutoScrollMinSize")));
            this.m_pnlTarTolTrap.BackColor = Color.Transparent;
            this.m_pnlTarTolTrap.BackgroundImage = ((Image)(resources.GetObject("m_pnlTarTolTrap.BackgroundImage")));
            this.m_pnlTarTolTrap.BackGroundImageSelected = null;
            this.m_pnlTarTolTrap.BackGroundImageUnSelected = null;
            this.m_pnlTarTolTrap.BorderColorTarget = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolTrap.ControlToleranceEditable = true;
            this.m_pnlTarTolTrap.Dock = ((DockStyle)(resources.GetObject("m_pnlTarTolTrap.Dock")));
            this.m_pnlTarTolTrap.Enabled = ((bool)(resources.GetObject("m_pnlTarTolTrap.Enabled")));
            this.m_pnlTarTolTrap.Font = ((Font)(resources.GetObject("m_pnlTarTolTrap.Font")));
            this.m_pnlTarTolTrap.ForeColor = Color.Black;
            this.m_pnlTarTolTrap.ImeMode = ((ImeMode)(resources.GetObject("m_pnlTarTolTrap.ImeMode")));
            this.m_pnlTarTolTrap.Location = ((Point)(resources.GetObject("m_pnlTarTolTrap.Location")));
            this.m_pnlTarTolTrap.Name = "m_pnlTarTolTrap";
            this.m_pnlTarTolTrap.PaintBorderActionTolerance = true;
            this.m_pnlTarTolTrap.PaintBorderControlTolerance = true;
            this.m_pnlTarTolTrap.PaintBorderTarget = true;
            this.m_pnlTarTolTrap.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlTarTolTrap.RightToLeft")));
            this.m_pnlTarTolTrap.Selected = false;
            this.m_pnlTarTolTrap.Size = ((Size)(resources.GetObject("m_pnlTarTolTrap.Size")));
            this.m_pnlTarTolTrap.TabIndex = ((int)(resources.GetObject("m_pnlTarTolTrap.TabIndex")));
            this.m_pnlTarTolTrap.Visible = ((bool)(resources.GetObject("m_pnlTarTolTrap.Visible")));
            // 
            // m_lblTrap
            // 
            this.m_lblTrap.AccessibleDescription = resources.GetString("m_lblTrap.AccessibleDescription");
            this.m_lblTrap.AccessibleName = resources.GetString("m_lblTrap.AccessibleName");
            this.m_lblTrap.Anchor = ((AnchorStyles)(resources.GetObject("m_lblTrap.Anchor")));
            this.m_lblTrap.AutoSize = ((bool)(resources.GetObject("m_lblTrap.AutoSize")));
            this.m_lblTrap.BackColor = Color.Transparent;
            this.m_lblTrap.BorderColor = Color.Red;
            this.m_lblTrap.CausesValidation = false;
            this.m_lblTrap.Dock = ((DockStyle)(resources.GetObject("m_lblTrap.Dock")));
            this.m_lblTrap.Enabled = ((bool)(resources.GetObject("m_lblTrap.Enabled")));
            this.m_lblTrap.Font = ((Font)(resources.GetObject("m_lblTrap.Font")));
            this.m_lblTrap.ForeColor = Color.Black;
            this.m_lblTrap.Image = ((Image)(resources.GetObject("m_lblTrap.Image")));
            this.m_lblTrap.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblTrap.ImageAlign")));
            this.m_lblTrap.ImageIndex = ((int)(resources.GetObject("m_lblTrap.ImageIndex")));
            this.m_lblTrap.ImeMode = ((ImeMode)(resources.GetObject("m_lblTrap.ImeMode")));
            this.m_lblTrap.Location = ((Point)(resources.GetObject("m_lblTrap.Location")));
            this.m_lblTrap.Name = "m_lblTrap";
            this.m_lblTrap.PaintBorder = false;
            this.m_lblTrap.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblTrap.RightToLeft")));
            this.m_lblTrap.Size = ((Size)(resources.GetObject("m_lblTrap.Size")));
            this.m_lblTrap.TabIndex = ((int)(resources.GetObject("m_lblTrap.TabIndex")));
            this.m_lblTrap.Text = resources.GetString("m_lblTrap.Text");
            this.m_lblTrap.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblTrap.TextAlign")));
            this.m_lblTrap.Visible = ((bool)(resources.GetObject("m_lblTrap.Visible")));
            this.m_lblTrap.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblTrap.AlraLioFontSizeString = resources.GetString("m_lblTrap.AlraLioFontSizeString");
            this.m_lblTrap.AlraLioFontType = ((EFontType)(0));
            // 
            // m_lblGrayness
            // 
            this.m_lblGrayness.AccessibleDescription = resources.GetString("m_lblGrayness.AccessibleDescription");
            this.m_lblGrayness.AccessibleName = resources.GetString("m_lblGrayness.AccessibleName");
            this.m_lblGrayness.Anchor = ((AnchorStyles)(resources.GetObject("m_lblGrayness.Anchor")));
            this.m_lblGrayness.AutoSize = ((bool)(resources.GetObject("m_lblGrayness.AutoSize")));
            this.m_lblGrayness.BackColor = Color.Transparent;
            this.m_lblGrayness.BorderColor = Color.Red;
            this.m_lblGrayness.CausesValidation = false;
            this.m_lblGrayness.Dock = ((DockStyle)(resources.GetObject("m_lblGrayness.Dock")));
            this.m_lblGrayness.Enabled = ((bool)(resources.GetObject("m_lblGrayness.Enabled")));
            this.m_lblGrayness.Font = ((Font)(resources.GetObject("m_lblGrayness.Font")));
            this.m_lblGrayness.ForeColor = Color.Black;
            this.m_lblGrayness.Image = ((Image)(resources.GetObject("m_lblGrayness.Image")));
            this.m_lblGrayness.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblGrayness.ImageAlign")));
            this.m_lblGrayness.ImageIndex = ((int)(resources.GetObject("m_lblGrayness.ImageIndex")));
            this.m_lblGrayness.ImeMode = ((ImeMode)(resources.GetObject("m_lblGrayness.ImeMode")));
            this.m_lblGrayness.Location = ((Point)(resources.GetObject("m_lblGrayness.Location")));
            this.m_lblGrayness.Name = "m_lblGrayness";
            this.m_lblGrayness.PaintBorder = false;
            this.m_lblGrayness.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblGrayness.RightToLeft")));
            this.m_lblGrayness.Size = ((Size)(resources.GetObject("m_lblGrayness.Size")));
            this.m_lblGrayness.TabIndex = ((int)(resources.GetObject("m_lblGrayness.TabIndex")));
            this.m_lblGrayness.Text = resources.GetString("m_lblGrayness.Text");
            this.m_lblGrayness.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblGrayness.TextAlign")));
            this.m_lblGrayness.Visible = ((bool)(resources.GetObject("m_lblGrayness.Visible")));
            this.m_lblGrayness.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblGrayness.AlraLioFontSizeString = resources.GetString("m_lblGrayness.AlraLioFontSizeString");
            this.m_lblGrayness.AlraLioFontType = ((EFontType)(0));
            // 
            // m_pnlTarTolGrayness
            // 
            this.m_pnlTarTolGrayness.AccessibleDescription = resources.GetString("m_pnlTarTolGrayness.AccessibleDescription");
            this.m_pnlTarTolGrayness.AccessibleName = resources.GetString("m_pnlTarTolGrayness.AccessibleName");
            this.m_pnlTarTolGrayness.ActionToleranceEditable = true;
            this.m_pnlTarTolGrayness.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlTarTolGrayness.Anchor")));
            this.m_pnlTarTolGrayness.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolGrayness.AutoScroll")));
            this.m_pnlTarTolGrayness.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlTarTolGrayness.AutoScrollMargin")));
            this.m_pnlTarTolGrayness.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlTarTolGrayness.AutoScrollMinSize")));
            this.m_pnlTarTolGrayness.BackColor = Color.Transparent;
            this.m_pnlTarTolGrayness.BackgroundImage = ((Image)(resources.GetObject("m_pnlTarTolGrayness.BackgroundImage")));
            this.m_pnlTarTolGrayness.BackGroundImageSelected = null;
            this.m_pnlTarTolGrayness.BackGroundImageUnSelected = null;
            this.m_pnlTarTolGrayness.BorderColorTarget = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolGrayness.ControlToleranceEditable = true;
            this.m_pnlTarTolGrayness.Dock = ((DockStyle)(resources.GetObject("m_pnlTarTolGrayness.Dock")));
            this.m_pnlTarTolGrayness.Enabled = ((bool)(resources.GetObject("m_pnlTarTolGrayness.Enabled")));
            this.m_pnlTarTolGrayness.Font = ((Font)(resources.GetObject("m_pnlTarTolGrayness.Font")));
            this.m_pnlTarTolGrayness.ForeColor = Color.Black;
            this.m_pnlTarTolGrayness.ImeMode = ((ImeMode)(resources.GetObject("m_pnlTarTolGrayness.ImeMode")));
            this.m_pnlTarTolGrayness.Location = ((Point)(resources.GetObject("m_pnlTarTolGrayness.Location")));
            this.m_pnlTarTolGrayness.Name = "m_pnlTarTolGrayness";
            this.m_pnlTarTolGrayness.PaintBorderActionTolerance = true;
            this.m_pnlTarTolGrayness.PaintBorderControlTolerance = true;
            this.m_pnlTarTolGrayness.PaintBorderTarget = true;
            this.m_pnlTarTolGrayness.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlTarTolGrayness.RightToLeft")));
            this.m_pnlTarTolGrayness.Selected = false;
            this.m_pnlTarTolGrayness.Size = ((Size)(resources.GetObject("m_pnlTarTolGrayness.Size")));
            this.m_pnlTarTolGrayness.TabIndex = ((int)(resources.GetObject("m_pnlTarTolGrayness.TabIndex")));
            this.m_pnlTarTolGrayness.Visible = ((bool)(resources.GetObject("m_pnlTarTolGrayness.Visible")));
            // 
            // m_pnlTarTolDeltaE
            // 
            this.m_pnlTarTolDeltaE.AccessibleDescription = resources.GetString("m_pnlTarTolDeltaE.AccessibleDescription");
            this.m_pnlTarTolDeltaE.AccessibleName = resources.GetString("m_pnlTarTolDeltaE.AccessibleName");
            this.m_pnlTarTolDeltaE.ActionToleranceEditable = true;
            this.m_pnlTarTolDeltaE.Anchor = ((AnchorStyles)(resources.GetObject("m_pnlTarTolDeltaE.Anchor")));
            this.m_pnlTarTolDeltaE.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolDeltaE.AutoScroll")));
            this.m_pnlTarTolDeltaE.AutoScrollMargin = ((Size)(resources.GetObject("m_pnlTarTolDeltaE.AutoScrollMargin")));
            this.m_pnlTarTolDeltaE.AutoScrollMinSize = ((Size)(resources.GetObject("m_pnlTarTolDeltaE.AutoScrollMinSize")));
            this.m_pnlTarTolDeltaE.BackColor = Color.Transparent;
            this.m_pnlTarTolDeltaE.BackgroundImage = ((Image)(resources.GetObject("m_pnlTarTolDeltaE.BackgroundImage")));
            this.m_pnlTarTolDeltaE.BackGroundImageSelected = null;
            this.m_pnlTarTolDeltaE.BackGroundImageUnSelected = null;
            this.m_pnlTarTolDeltaE.BorderColorTarget = Color.FromArgb(105, 185, 40);
            this.m_pnlTarTolDeltaE.ControlToleranceEditable = true;
            this.m_pnlTarTolDeltaE.Dock = ((DockStyle)(resources.GetObject("m_pnlTarTolDeltaE.Dock")));
            this.m_pnlTarTolDeltaE.Enabled = ((bool)(resources.GetObject("m_pnlTarTolDeltaE.Enabled")));
            this.m_pnlTarTolDeltaE.Font = ((Font)(resources.GetObject("m_pnlTarTolDeltaE.Font")));
            this.m_pnlTarTolDeltaE.ForeColor = Color.Black;
            this.m_pnlTarTolDeltaE.ImeMode = ((ImeMode)(resources.GetObject("m_pnlTarTolDeltaE.ImeMode")));
            this.m_pnlTarTolDeltaE.Location = ((Point)(resources.GetObject("m_pnlTarTolDeltaE.Location")));
            this.m_pnlTarTolDeltaE.Name = "m_pnlTarTolDeltaE";
            this.m_pnlTarTolDeltaE.PaintBorderActionTolerance = true;
            this.m_pnlTarTolDeltaE.PaintBorderControlTolerance = true;
            this.m_pnlTarTolDeltaE.PaintBorderTarget = true;
            this.m_pnlTarTolDeltaE.RightToLeft = ((RightToLeft)(resources.GetObject("m_pnlTarTolDeltaE.RightToLeft")));
            this.m_pnlTarTolDeltaE.Selected = false;
            this.m_pnlTarTolDeltaE.Size = ((Size)(resources.GetObject("m_pnlTarTolDeltaE.Size")));
            this.m_pnlTarTolDeltaE.TabIndex = ((int)(resources.GetObject("m_pnlTarTolDeltaE.TabIndex")));
            this.m_pnlTarTolDeltaE.Visible = ((bool)(resources.GetObject("m_pnlTarTolDeltaE.Visible")));
            // 
            // m_lblDeltaE
            // 
            this.m_lblDeltaE.AccessibleDescription = resources.GetString("m_lblDeltaE.AccessibleDescription");
            this.m_lblDeltaE.AccessibleName = resources.GetString("m_lblDeltaE.AccessibleName");
            this.m_lblDeltaE.Anchor = ((AnchorStyles)(resources.GetObject("m_lblDeltaE.Anchor")));
            this.m_lblDeltaE.AutoSize = ((bool)(resources.GetObject("m_lblDeltaE.AutoSize")));
            this.m_lblDeltaE.BackColor = Color.Transparent;
            this.m_lblDeltaE.BorderColor = Color.Red;
            this.m_lblDeltaE.CausesValidation = false;
            this.m_lblDeltaE.Dock = ((DockStyle)(resources.GetObject("m_lblDeltaE.Dock")));
            this.m_lblDeltaE.Enabled = ((bool)(resources.GetObject("m_lblDeltaE.Enabled")));
            this.m_lblDeltaE.Font = ((Font)(resources.GetObject("m_lblDeltaE.Font")));
            this.m_lblDeltaE.ForeColor = Color.Black;
            this.m_lblDeltaE.Image = ((Image)(resources.GetObject("m_lblDeltaE.Image")));
            this.m_lblDeltaE.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblDeltaE.ImageAlign")));
            this.m_lblDeltaE.ImageIndex = ((int)(resources.GetObject("m_lblDeltaE.ImageIndex")));
            this.m_lblDeltaE.ImeMode = ((ImeMode)(resources.GetObject("m_lblDeltaE.ImeMode")));
            this.m_lblDeltaE.Location = ((Point)(resources.GetObject("m_lblDeltaE.Location")));
            this.m_lblDeltaE.Name = "m_lblDeltaE";
            this.m_lblDeltaE.PaintBorder = false;
            this.m_lblDeltaE.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblDeltaE.RightToLeft")));
            this.m_lblDeltaE.Size = ((Size)(resources.GetObject("m_lblDeltaE.Size")));
            this.m_lblDeltaE.TabIndex = ((int)(resources.GetObject("m_lblDeltaE.TabIndex")));
            this.m_lblDeltaE.Text = resources.GetString("m_lblDeltaE.Text");
            this.m_lblDeltaE.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblDeltaE.TextAlign")));
            this.m_lblDeltaE.Visible = ((bool)(resources.GetObject("m_lblDeltaE.Visible")));
            this.m_lblDeltaE.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblDeltaE.AlraLioFontSizeString = resources.GetString("m_lblDeltaE.AlraLioFontSizeString");
            this.m_lblDeltaE.AlraLioFontType = ((EFontType)(0));
            // 
            // m_lblOverprint
            // 
            this.m_lblOverprint.AccessibleDescription = resources.GetString("m_lblOverprint.AccessibleDescription");
            this.m_lblOverprint.AccessibleName = resources.GetString("m_lblOverprint.AccessibleName");
            this.m_lblOverprint.Anchor = ((AnchorStyles)(resources.GetObject("m_lblOverprint.Anchor")));
            this.m_lblOverprint.AutoSize = ((bool)(resources.GetObject("m_lblOverprint.AutoSize")));
            this.m_lblOverprint.BackColor = Color.Transparent;
            this.m_lblOverprint.BorderColor = Color.Red;
            this.m_lblOverprint.CausesValidation = false;
            this.m_lblOverprint.Dock = ((DockStyle)(resources.GetObject("m_lblOverprint.Dock")));
            this.m_lblOverprint.Enabled = ((bool)(resources.GetObject("m_lblOverprint.Enabled")));
            this.m_lblOverprint.Font = ((Font)(resources.GetObject("m_lblOverprint.Font")));
            this.m_lblOverprint.ForeColor = Color.Black;
            this.m_lblOverprint.Image = ((Image)(resources.GetObject("m_lblOverprint.Image")));
            this.m_lblOverprint.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblOverprint.ImageAlign")));
            this.m_lblOverprint.ImageIndex = ((int)(resources.GetObject("m_lblOverprint.ImageIndex")));
            this.m_lblOverprint.ImeMode = ((ImeMode)(resources.GetObject("m_lblOverprint.ImeMode")));
            this.m_lblOverprint.Location = ((Point)(resources.GetObject("m_lblOverprint.Location")));
            this.m_lblOverprint.Name = "m_lblOverprint";
            this.m_lblOverprint.PaintBorder = false;
            this.m_lblOverprint.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblOverprint.RightToLeft")));
            this.m_lblOverprint.Size = ((Size)(resources.GetObject("m_lblOverprint.Size")));
            this.m_lblOverprint.TabIndex = ((int)(resources.GetObject("m_lblOverprint.TabIndex")));
            this.m_lblOverprint.Text = resources.GetString("m_lblOverprint.Text");
            this.m_lblOverprint.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblOverprint.TextAlign")));
            this.m_lblOverprint.Visible = ((bool)(resources.GetObject("m_lblOverprint.Visible")));
            this.m_lblOverprint.AlraLioFontSize = ((EFontSize)(9));
            this.m_lblOverprint.AlraLioFontSizeString = resources.GetString("m_lblOverprint.AlraLioFontSizeString");
            this.m_lblOverprint.AlraLioFontType = ((EFontType)(0));
            // 
            // m_lblInkName2
            // 
            this.m_lblInkName2.AccessibleDescription = resources.GetString("m_lblInkName2.AccessibleDescription");
            this.m_lblInkName2.AccessibleName = resources.GetString("m_lblInkName2.AccessibleName");
            this.m_lblInkName2.Anchor = ((AnchorStyles)(resources.GetObject("m_lblInkName2.Anchor")));
            this.m_lblInkName2.AutoSize = ((bool)(resources.GetObject("m_lblInkName2.AutoSize")));
            this.m_lblInkName2.BackColor = Color.Transparent;
            this.m_lblInkName2.BorderColor = Color.Red;
            this.m_lblInkName2.CausesValidation = false;
            this.m_lblInkName2.Dock = ((DockStyle)(resources.GetObject("m_lblInkName2.Dock")));
            this.m_lblInkName2.Enabled = ((bool)(resources.GetObject("m_lblInkName2.Enabled")));
            this.m_lblInkName2.Font = ((Font)(resources.GetObject("m_lblInkName2.Font")));
            this.m_lblInkName2.ForeColor = Color.Black;
            this.m_lblInkName2.Image = ((Image)(resources.GetObject("m_lblInkName2.Image")));
            this.m_lblInkName2.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblInkName2.ImageAlign")));
            this.m_lblInkName2.ImageIndex = ((int)(resources.GetObject("m_lblInkName2.ImageIndex")));
            this.m_lblInkName2.ImeMode = ((ImeMode)(resources.GetObject("m_lblInkName2.ImeMode")));
            this.m_lblInkName2.Location = ((Point)(resources.GetObject("m_lblInkName2.Location")));
            this.m_lblInkName2.Name = "m_lblInkName2";
            this.m_lblInkName2.PaintBorder = false;
            this.m_lblInkName2.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblInkName2.RightToLeft")));
            this.m_lblInkName2.Size = ((Size)(resources.GetObject("m_lblInkName2.Size")));
            this.m_lblInkName2.TabIndex = ((int)(resources.GetObject("m_lblInkName2.TabIndex")));
            this.m_lblInkName2.Text = resources.GetString("m_lblInkName2.Text");
            this.m_lblInkName2.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblInkName2.TextAlign")));
            this.m_lblInkName2.Visible = ((bool)(resources.GetObject("m_lblInkName2.Visible")));
            this.m_lblInkName2.AlraLioFontSize = ((EFontSize)(5));
            this.m_lblInkName2.AlraLioFontSizeString = resources.GetString("m_lblInkName2.AlraLioFontSizeString");
            this.m_lblInkName2.AlraLioFontType = ((EFontType)(0));
            // 
            // m_InkWell2
            // 
            this.m_InkWell2.AccessibleDescription = resources.GetString("m_InkWell2.AccessibleDescription");
            this.m_InkWell2.AccessibleName = resources.GetString("m_InkWell2.AccessibleName");
            this.m_InkWell2.AllowSelection = false;
            this.m_InkWell2.Anchor = ((AnchorStyles)(resources.GetObject("m_InkWell2.Anchor")));
            this.m_InkWell2.BackColor = Color.Transparent;
            this.m_InkWell2.BackgroundImage = ((Image)(resources.GetObject("m_InkWell2.BackgroundImage")));
            this.m_InkWell2.ColorName = "";
            this.m_InkWell2.Dock = ((DockStyle)(resources.GetObject("m_InkWell2.Dock")));
            this.m_InkWell2.Enabled = ((bool)(resources.GetObject("m_InkWell2.Enabled")));
            this.m_InkWell2.Font = ((Font)(resources.GetObject("m_InkWell2.Font")));
            this.m_InkWell2.Icon = null;
            this.m_InkWell2.IconLocation = new Point(0, 0);
            this.m_InkWell2.IconSize = new Size(0, 0);
            this.m_InkWell2.ImeMode = ((ImeMode)(resources.GetObject("m_InkWell2.ImeMode")));
            this.m_InkWell2.InActive = false;
            this.m_InkWell2.InkColor = Color.LightGray;
            this.m_InkWell2.Location = ((Point)(resources.GetObject("m_InkWell2.Location")));
            this.m_InkWell2.Name = "m_InkWell2";
            this.m_InkWell2.RightToLeft = ((RightToLeft)(resources.GetObject("m_InkWell2.RightToLeft")));
            this.m_InkWell2.Selected = false;
            this.m_InkWell2.ShowInkWellLabel = false;
            this.m_InkWell2.Size = ((Size)(resources.GetObject("m_InkWell2.Size")));
            this.m_InkWell2.TabIndex = ((int)(resources.GetObject("m_InkWell2.TabIndex")));
            this.m_InkWell2.Text = resources.GetString("m_InkWell2.Text");
            this.m_InkWell2.TextCentered = ((bool)(resources.GetObject("m_InkWell2.TextCentered")));
            this.m_InkWell2.TextXOffset = ((int)(resources.GetObject("m_InkWell2.TextXOffset")));
            this.m_InkWell2.TransparentColor = Color.FromArgb(255, 0, 0);
            this.m_InkWell2.Visible = ((bool)(resources.GetObject("m_InkWell2.Visible")));
            this.m_InkWell2.AlraLioFontSize = ((EFontSize)(6));
            this.m_InkWell2.AlraLioFontSizeString = resources.GetString("m_InkWell2.AlraLioFontSizeString");
            this.m_InkWell2.AlraLioFontStyle = ((EFontStyle)(0));
            this.m_InkWell2.AlraLioFontType = ((EFontType)(1));
            // 
            // m_lblInkName3
            // 
            this.m_lblInkName3.AccessibleDescription = resources.GetString("m_lblInkName3.AccessibleDescription");
            this.m_lblInkName3.AccessibleName = resources.GetString("m_lblInkName3.AccessibleName");
            this.m_lblInkName3.Anchor = ((AnchorStyles)(resources.GetObject("m_lblInkName3.Anchor")));
            this.m_lblInkName3.AutoSize = ((bool)(resources.GetObject("m_lblInkName3.AutoSize")));
            this.m_lblInkName3.BackColor = Color.Transparent;
            this.m_lblInkName3.BorderColor = Color.Red;
            this.m_lblInkName3.CausesValidation = false;
            this.m_lblInkName3.Dock = ((DockStyle)(resources.GetObject("m_lblInkName3.Dock")));
            this.m_lblInkName3.Enabled = ((bool)(resources.GetObject("m_lblInkName3.Enabled")));
            this.m_lblInkName3.Font = ((Font)(resources.GetObject("m_lblInkName3.Font")));
            this.m_lblInkName3.ForeColor = Color.Black;
            this.m_lblInkName3.Image = ((Image)(resources.GetObject("m_lblInkName3.Image")));
            this.m_lblInkName3.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblInkName3.ImageAlign")));
            this.m_lblInkName3.ImageIndex = ((int)(resources.GetObject("m_lblInkName3.ImageIndex")));
            this.m_lblInkName3.ImeMode = ((ImeMode)(resources.GetObject("m_lblInkName3.ImeMode")));
            this.m_lblInkName3.Location = ((Point)(resources.GetObject("m_lblInkName3.Location")));
            this.m_lblInkName3.Name = "m_lblInkName3";
            this.m_lblInkName3.PaintBorder = false;
            this.m_lblInkName3.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblInkName3.RightToLeft")));
            this.m_lblInkName3.Size = ((Size)(resources.GetObject("m_lblInkName3.Size")));
            this.m_lblInkName3.TabIndex = ((int)(resources.GetObject("m_lblInkName3.TabIndex")));
            this.m_lblInkName3.Text = resources.GetString("m_lblInkName3.Text");
            this.m_lblInkName3.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblInkName3.TextAlign")));
            this.m_lblInkName3.Visible = ((bool)(resources.GetObject("m_lblInkName3.Visible")));
            this.m_lblInkName3.AlraLioFontSize = ((EFontSize)(5));
            this.m_lblInkName3.AlraLioFontSizeString = resources.GetString("m_lblInkName3.AlraLioFontSizeString");
            this.m_lblInkName3.AlraLioFontType = ((EFontType)(0));
            // 
            // m_InkWellOverprint
            // 
            this.m_InkWellOverprint.AccessibleDescription = resources.GetString("m_InkWellOverprint.AccessibleDescription");
            this.m_InkWellOverprint.AccessibleName = resources.GetString("m_InkWellOverprint.AccessibleName");
            this.m_InkWellOverprint.AllowSelection = false;
            this.m_InkWellOverprint.Anchor = ((AnchorStyles)(resources.GetObject("m_InkWellOverprint.Anchor")));
            this.m_InkWellOverprint.BackColor = Color.Transparent;
            this.m_InkWellOverprint.BackgroundImage = ((Image)(resources.GetObject("m_InkWellOverprint.BackgroundImage")));
            this.m_InkWellOverprint.ColorName = "";
            this.m_InkWellOverprint.Dock = ((DockStyle)(resources.GetObject("m_InkWellOverprint.Dock")));
            this.m_InkWellOverprint.Enabled = ((bool)(resources.GetObject("m_InkWellOverprint.Enabled")));
            this.m_InkWellOverprint.Font = ((Font)(resources.GetObject("m_InkWellOverprint.Font")));
            this.m_InkWellOverprint.Icon = null;
            this.m_InkWellOverprint.IconLocation = new Point(0, 0);
            this.m_InkWellOverprint.IconSize = new Size(0, 0);
            this.m_InkWellOverprint.ImeMode = ((ImeMode)(resources.GetObject("m_InkWellOverprint.ImeMode")));
            this.m_InkWellOverprint.InActive = false;
            this.m_InkWellOverprint.InkColor = Color.LightGray;
            this.m_InkWellOverprint.Location = ((Point)(resources.GetObject("m_InkWellOverprint.Location")));
            this.m_InkWellOverprint.Name = "m_InkWellOverprint";
            this.m_InkWellOverprint.RightToLeft = ((RightToLeft)(resources.GetObject("m_InkWellOverprint.RightToLeft")));
            this.m_InkWellOverprint.Selected = false;
            this.m_InkWellOverprint.ShowInkWellLabel = false;
            this.m_InkWellOverprint.Size = ((Size)(resources.GetObject("m_InkWellOverprint.Size")));
            this.m_InkWellOverprint.TabIndex = ((int)(resources.GetObject("m_InkWellOverprint.TabIndex")));
            this.m_InkWellOverprint.Text = resources.GetString("m_InkWellOverprint.Text");
            this.m_InkWellOverprint.TextCentered = ((bool)(resources.GetObject("m_InkWellOverprint.TextCentered")));
            this.m_InkWellOverprint.TextXOffset = ((int)(resources.GetObject("m_InkWellOverprint.TextXOffset")));
            this.m_InkWellOverprint.TransparentColor = Color.FromArgb(255, 0, 0);
            this.m_InkWellOverprint.Visible = ((bool)(resources.GetObject("m_InkWellOverprint.Visible")));
            this.m_InkWellOverprint.AlraLioFontSize = ((EFontSize)(6));
            this.m_InkWellOverprint.AlraLioFontSizeString = resources.GetString("m_InkWellOverprint.AlraLioFontSizeString");
            this.m_InkWellOverprint.AlraLioFontStyle = ((EFontStyle)(0));
            this.m_InkWellOverprint.AlraLioFontType = ((EFontType)(1));
            // 
            // m_lblTargets
            // 
            this.m_lblTargets.AccessibleDescription = resources.GetString("m_lblTargets.AccessibleDescription");
            this.m_lblTargets.AccessibleName = resources.GetString("m_lblTargets.AccessibleName");
            this.m_lblTargets.Anchor = ((AnchorStyles)(resources.GetObject("m_lblTargets.Anchor")));
            this.m_lblTargets.AutoSize = ((bool)(resources.GetObject("m_lblTargets.AutoSize")));
            this.m_lblTargets.BackColor = Color.Transparent;
            this.m_lblTargets.BorderColor = Color.Red;
            this.m_lblTargets.CausesValidation = false;
            this.m_lblTargets.Dock = ((DockStyle)(resources.GetObject("m_lblTargets.Dock")));
            this.m_lblTargets.Enabled = ((bool)(resources.GetObject("m_lblTargets.Enabled")));
            this.m_lblTargets.Font = ((Font)(resources.GetObject("m_lblTargets.Font")));
            this.m_lblTargets.ForeColor = Color.Black;
            this.m_lblTargets.Image = ((Image)(resources.GetObject("m_lblTargets.Image")));
            this.m_lblTargets.ImageAlign = ((ContentAlignment)(resources.GetObject("m_lblTargets.ImageAlign")));
            this.m_lblTargets.ImageIndex = ((int)(resources.GetObject("m_lblTargets.ImageIndex")));
            this.m_lblTargets.ImeMode = ((ImeMode)(resources.GetObject("m_lblTargets.ImeMode")));
            this.m_lblTargets.Location = ((Point)(resources.GetObject("m_lblTargets.Location")));
            this.m_lblTargets.Name = "m_lblTargets";
            this.m_lblTargets.PaintBorder = false;
            this.m_lblTargets.RightToLeft = ((RightToLeft)(resources.GetObject("m_lblTargets.RightToLeft")));
            this.m_lblTargets.Size = ((Size)(resources.GetObject("m_lblTargets.Size")));
            this.m_lblTargets.TabIndex = ((int)(resources.GetObject("m_lblTargets.TabIndex")));
            this.m_lblTargets.Text = resources.GetString("m_lblTargets.Text");
            this.m_lblTargets.TextAlign = ((ContentAlignment)(resources.GetObject("m_lblTargets.TextAlign")));
            this.m_lblTargets.Visible = ((bool)(resources.GetObject("m_lblTargets.Visible")));
            this.m_lblTargets.AlraLioFontSize = ((EFontSize)(6));
            this.m_lblTargets.AlraLioFontSizeString = resources.GetString("m_lblTargets.AlraLioFontSizeString");
            this.m_lblTargets.AlraLioFontType = ((EFontType)(0));
            // 
            // PnlTargetOverprint
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_InkWellOverprint);
            this.Controls.Add(this.m_lblTolerances);
            this.Controls.Add(this.m_lblDeltaE);
            this.Controls.Add(this.m_pnlFilterSelector);
            this.Controls.Add(this.m_InkWell1);
            this.Controls.Add(this.m_pnlTarTolDensity);
            this.Controls.Add(this.m_pnlTarTolLAB);
            this.Controls.Add(this.m_pnlTarTolHueError);
            this.Controls.Add(this.m_lblHueError);
            this.Controls.Add(this.m_lblDensity);
            this.Controls.Add(this.m_lblColor);
            this.Controls.Add(this.m_lblInkName1);
            this.Controls.Add(this.m_pnlTarTolTrap);
            this.Controls.Add(this.m_lblTrap);
            this.Controls.Add(this.m_lblGrayness);
            this.Controls.Add(this.m_pnlTarTolGrayness);
            this.Controls.Add(this.m_pnlTarTolDeltaE);
            this.Controls.Add(this.m_lblOverprint);
            this.Controls.Add(this.m_lblInkName2);
            this.Controls.Add(this.m_InkWell2);
            this.Controls.Add(this.m_lblInkName3);
            this.Controls.Add(this.m_lblTargets);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((Point)(resources.GetObject("$this.Location")));
            this.Name = "PnlTargetOverprint";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);
        }
        #endregion
    }
}
