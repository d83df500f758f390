/*
 * Shows an attribute name beside four target values and lets a click on a target start an update
 * of its target and tolerance data. Callers fill each slot through SetModifiableTargetN, which
 * stores the TarTolData and shows its Target, or through SetTargetN, which only sets the text and
 * the click flag. Each click handler checks its slot's flag and passes the stored data, the slot's
 * label and eModifiedSelectedTarget to TarTolTargetUpdater.UpdateTarTolTarget. Clear empties the
 * texts and drops the stored data.
 */
using ATSIICore.TargetTolerance;
using AlraLio.UI;
using AlraLio.UI.Scalable.Control;
using AlraLio.Utility;
using System;
using ATSIICore;

namespace ATSIICore.UI.TargetDetailPanels
{
    /// <summary>
    /// A panel to display target and tolerance for an attribute (like a L* for density).
    /// </summary>
    public class PnlTargetDetailsAttributeData : ScalablePanel
    {
        /// <summary>
        /// The attribute label plus four target labels; each target label pairs with the
        /// same-numbered TarTolData field and Enabled flag below, and the click handlers rely on
        /// that pairing.
        /// </summary>
        private ScalableLabel m_lblTarget1;
        private ScalableLabel m_lblTarget2;
        private ScalableLabel m_lblTarget3;
        private ScalableLabel m_lblTarget4;
        private ScalableLabel m_lblAttribute;

        /// <summary>
        /// The target tolerance data of the attribute.
        /// </summary>
        private TarTolData _ttd1, _ttd2, _ttd3, _ttd4;
        /// <summary>
        /// Click gates for the labels. The constructor sets all of them true, so clicks are live
        /// before any target is set, while the TarTolData fields are still null.
        /// </summary>
        private bool m_lblTarget1Enabled;
        private bool m_lblTarget2Enabled;
        private bool m_lblTarget3Enabled;
        private bool m_lblTarget4Enabled;
        private bool m_lblAttributeEditable;

        /// <summary>
        /// Event that informs the tolerance policy object target has changed. 
        /// </summary> 
        public event GenericEventHandler eModifiedSelectedTarget;

        /// <summary>
        /// Constructor 
        /// </summary>
        public PnlTargetDetailsAttributeData()
        {
            // The labels must exist before the properties below read or write their Text.
            InitializeComponent();
            m_lblTarget1Enabled = true;
            m_lblTarget2Enabled = true;
            m_lblTarget3Enabled = true;
            m_lblTarget4Enabled = true;
            m_lblAttributeEditable = true;
        }

        /// <summary>
        /// The attribute name.
        /// </summary>
        public string AttributeName
        {
            get
            {
                return m_lblAttribute.Text;
            }
            set
            {
                m_lblAttribute.Text = value;
            }
        }

        /// <summary>
        /// The font style to show the attribute name.
        /// </summary>
        public EFontStyle AttributeNameFont
        {
            get
            {
                return m_lblAttribute.AlraLioFontStyle;
            }
            set
            {
                m_lblAttribute.AlraLioFontStyle = value;
            }
        }

        /// <summary>
        /// Whether attribute is editable.
        /// </summary>
        public bool AttributeEditable
        {
            set
            {
                m_lblAttributeEditable = value;
            }
        }

        /// <summary>
        /// Sets the target tolerance data so the target can be displayed as editable.
        /// </summary> 
        public void SetModifiableTarget1(TarTolData ttd, bool editable)
        {
            _ttd1 = ttd;
            // ttd must not be null: its Target is read here, so a null argument throws. The value
            // is shown through SetTarget1 with the same editable flag.
            SetTarget1(_ttd1.Target, editable);
        }

        /// <summary>
        /// Sets the target tolerance data so the target can be displayed as editable.
        /// </summary> 
        public void SetModifiableTarget2(TarTolData ttd, bool editable)
        {
            _ttd2 = ttd;
            SetTarget2(_ttd2.Target, editable);
        }

        /// <summary>
        /// Sets the target tolerance data so the target can be displayed as editable.
        /// </summary> 
        public void SetModifiableTarget3(TarTolData ttd, bool editable)
        {
            _ttd3 = ttd;
            SetTarget3(_ttd3.Target, editable);
        }

        /// <summary>
        /// Sets the target tolerance data so the target can be displayed as editable.
        /// </summary> 
        public void SetModifiableTarget4(TarTolData ttd, bool editable)
        {
            _ttd4 = ttd;
            SetTarget4(_ttd4.Target, editable);
        }

        /// <summary>
        /// Sets only the text and the click flag; _ttd1 keeps whatever SetModifiableTarget1 stored
        /// before, or null, and a later click passes that. The "N" format adds group separators and
        /// the culture's default decimals, e.g. 1234.5 shows as 1,234.50 under en-US.
        /// </summary>
        public void SetTarget1(double d, bool editable)
        {
            Target1 = d.ToString("N");
            Target1Editable = editable;
        }

        public void SetTarget2(double d, bool editable)
        {
            Target2 = d.ToString("N");
            Target2Editable = editable;
        }

        public void SetTarget3(double d, bool editable)
        {
            Target3 = d.ToString("N");
            Target3Editable = editable;
        }

        public void SetTarget4(double d, bool editable)
        {
            Target4 = d.ToString("N");
            Target4Editable = editable;
        }

        public string Target1
        {
            get
            {
                return m_lblTarget1.Text;
            }
            set
            {
                m_lblTarget1.Text = value;
            }
        }

        /// <summary>
        /// Write-only. SetTarget1 sets it and m_lblTarget1_Click reads the flag.
        /// </summary>
        private bool Target1Editable
        {
            set
            {
                m_lblTarget1Enabled = value;
            }
        }

        public string Target2
        {
            get
            {
                return m_lblTarget2.Text;
            }
            set
            {
                m_lblTarget2.Text = value;
            }
        }

        private bool Target2Editable
        {
            set
            {
                m_lblTarget2Enabled = value;
            }
        }

        public string Target3
        {
            get
            {
                return m_lblTarget3.Text;
            }
            set
            {
                m_lblTarget3.Text = value;
            }
        }

        private bool Target3Editable
        {
            set
            {
                m_lblTarget3Enabled = value;
            }
        }

        public string Target4
        {
            get
            {
                return m_lblTarget4.Text;
            }
            set
            {
                m_lblTarget4.Text = value;
            }
        }

        private bool Target4Editable
        {
            set
            {
                m_lblTarget4Enabled = value;
            }
        }

        /// <summary>
        /// Each label takes its layout from the resource entry named after it through
        /// ApplyResources, and its Click is wired to the matching handler. Layout stays suspended
        /// until all five labels are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PnlTargetDetailsAttributeData));
            this.m_lblTarget1 = new AlraLio.UI.Scalable.Control.ScalableLabel();
            this.m_lblAttribute = new AlraLio.UI.Scalable.Control.ScalableLabel();
            this.m_lblTarget2 = new AlraLio.UI.Scalable.Control.ScalableLabel();
            this.m_lblTarget3 = new AlraLio.UI.Scalable.Control.ScalableLabel();
            this.m_lblTarget4 = new AlraLio.UI.Scalable.Control.ScalableLabel();
            this.SuspendLayout();
            // 
            // m_lblTarget1
            // 
            resources.ApplyResources(this.m_lblTarget1, "m_lblTarget1");
            this.m_lblTarget1.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTarget1.BorderColor = System.Drawing.Color.Red;
            this.m_lblTarget1.CausesValidation = false;
            this.m_lblTarget1.ForeColor = System.Drawing.Color.Black;
            this.m_lblTarget1.Name = "m_lblTarget1";
            this.m_lblTarget1.PaintBorder = false;
            this.m_lblTarget1.AlraLioFontSize = AlraLio.UI.EFontSize.FontMedium;
            this.m_lblTarget1.AlraLioFontStyle = AlraLio.UI.EFontStyle.StyleNormal;
            this.m_lblTarget1.AlraLioFontType = AlraLio.UI.EFontType.FontTahoma;
            this.m_lblTarget1.Click += new System.EventHandler(this.m_lblTarget1_Click);
            // 
            // m_lblAttribute
            // 
            resources.ApplyResources(this.m_lblAttribute, "m_lblAttribute");
            this.m_lblAttribute.BackColor = System.Drawing.Color.Transparent;
            this.m_lblAttribute.BorderColor = System.Drawing.Color.Red;
            this.m_lblAttribute.CausesValidation = false;
            this.m_lblAttribute.ForeColor = System.Drawing.Color.Black;
            this.m_lblAttribute.Name = "m_lblAttribute";
            this.m_lblAttribute.PaintBorder = false;
            this.m_lblAttribute.AlraLioFontSize = AlraLio.UI.EFontSize.FontMedium;
            this.m_lblAttribute.AlraLioFontStyle = AlraLio.UI.EFontStyle.StyleNormal;
            this.m_lblAttribute.AlraLioFontType = AlraLio.UI.EFontType.FontTahoma;
            this.m_lblAttribute.Click += new System.EventHandler(this.m_lblAttribute_Click);
            // 
            // m_lblTarget2
            // 
            resources.ApplyResources(this.m_lblTarget2, "m_lblTarget2");
            this.m_lblTarget2.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTarget2.BorderColor = System.Drawing.Color.Red;
            this.m_lblTarget2.CausesValidation = false;
            this.m_lblTarget2.ForeColor = System.Drawing.Color.Black;
            this.m_lblTarget2.Name = "m_lblTarget2";
            this.m_lblTarget2.PaintBorder = false;
            this.m_lblTarget2.AlraLioFontSize = AlraLio.UI.EFontSize.FontMedium;
            this.m_lblTarget2.AlraLioFontStyle = AlraLio.UI.EFontStyle.StyleNormal;
            this.m_lblTarget2.AlraLioFontType = AlraLio.UI.EFontType.FontTahoma;
            this.m_lblTarget2.Click += new System.EventHandler(this.m_lblTarget2_Click);
            // 
            // m_lblTarget3
            // 
            resources.ApplyResources(this.m_lblTarget3, "m_lblTarget3");
            this.m_lblTarget3.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTarget3.BorderColor = System.Drawing.Color.Red;
            this.m_lblTarget3.CausesValidation = false;
            this.m_lblTarget3.ForeColor = System.Drawing.Color.Black;
            this.m_lblTarget3.Name = "m_lblTarget3";
            this.m_lblTarget3.PaintBorder = false;
            this.m_lblTarget3.AlraLioFontSize = AlraLio.UI.EFontSize.FontMedium;
            this.m_lblTarget3.AlraLioFontStyle = AlraLio.UI.EFontStyle.StyleNormal;
            this.m_lblTarget3.AlraLioFontType = AlraLio.UI.EFontType.FontTahoma;
            this.m_lblTarget3.Click += new System.EventHandler(this.m_lblTarget3_Click);
            // 
            // m_lblTarget4
            // 
            resources.ApplyResources(this.m_lblTarget4, "m_lblTarget4");
            this.m_lblTarget4.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTarget4.BorderColor = System.Drawing.Color.Red;
            this.m_lblTarget4.CausesValidation = false;
            this.m_lblTarget4.ForeColor = System.Drawing.Color.Black;
            this.m_lblTarget4.Name = "m_lblTarget4";
            this.m_lblTarget4.PaintBorder = false;
            this.m_lblTarget4.AlraLioFontSize = AlraLio.UI.EFontSize.FontMedium;
            this.m_lblTarget4.AlraLioFontStyle = AlraLio.UI.EFontStyle.StyleNormal;
            this.m_lblTarget4.AlraLioFontType = AlraLio.UI.EFontType.FontTahoma;
            this.m_lblTarget4.Click += new System.EventHandler(this.m_lblTarget4_Click);
            // 
            // PnlTargetDetailsAttributeData
            // 
            this.Controls.Add(this.m_lblTarget1);
            this.Controls.Add(this.m_lblAttribute);
            this.Controls.Add(this.m_lblTarget2);
            this.Controls.Add(this.m_lblTarget3);
            this.Controls.Add(this.m_lblTarget4);
            this.Name = "PnlTargetDetailsAttributeData";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        private void m_lblAttribute_Click(object sender, EventArgs e)
        {
            // Gated by the attribute flag, but it acts on the first target slot: it passes _ttd1
            // and m_lblTarget1, the same as m_lblTarget1_Click.
            if (m_lblAttributeEditable)
            {
                TarTolTargetUpdater.UpdateTarTolTarget(_ttd1, m_lblTarget1, eModifiedSelectedTarget);
            }
        }

        private void m_lblTarget1_Click(object sender, EventArgs e)
        {
            // Skipped when SetTarget1 last passed editable false. Otherwise the updater gets
            // _ttd1, which is null if only SetTarget1 or Clear has run.
            if (m_lblTarget1Enabled)
            {
                TarTolTargetUpdater.UpdateTarTolTarget(_ttd1, m_lblTarget1, eModifiedSelectedTarget);
            }
        }

        private void m_lblTarget2_Click(object sender, EventArgs e)
        {
            if (m_lblTarget2Enabled)
            {
                TarTolTargetUpdater.UpdateTarTolTarget(_ttd2, m_lblTarget2, eModifiedSelectedTarget);
            }
        }

        private void m_lblTarget3_Click(object sender, EventArgs e)
        {
            if (m_lblTarget3Enabled)
            {
                TarTolTargetUpdater.UpdateTarTolTarget(_ttd3, m_lblTarget3, eModifiedSelectedTarget);
            }
        }

        private void m_lblTarget4_Click(object sender, EventArgs e)
        {
            if (m_lblTarget4Enabled)
            {
                TarTolTargetUpdater.UpdateTarTolTarget(_ttd4, m_lblTarget4, eModifiedSelectedTarget);
            }
        }

        /// <summary>
        /// Clear all data in the PnlTargetDetailsAttributeData.
        /// </summary>
        public void Clear()
        {
            AttributeName = "";
            // Only the attribute flag is turned off. The four target flags keep their last values,
            // so an enabled target label still calls the updater, with null data after this.
            AttributeEditable = false;
            Target1 = "";
            Target2 = "";
            Target3 = "";
            Target4 = "";
            _ttd1 = null;
            _ttd2 = null;
            _ttd3 = null;
            _ttd4 = null;
        }
    }
}
