using System;
using System.Windows.Forms;

namespace ATSIICore.UI
{
    /// <summary>
    /// The job chooser dialog: a list of projects and a list of the chosen project's jobs; choosing a project raises
    /// eProjectSelected, double-clicking a job or pressing Open raises eJobSelected.
    /// </summary>
    public class FrmJobChooser : Form
    {
        private readonly ListBox m_lstProjects = new ListBox();
        private readonly ListBox m_lstJobs = new ListBox();
        /// <summary>
        /// Open has no DialogResult of its own; the dialog closes only when OnJobChosen finds a
        /// selected job.
        /// </summary>
        private readonly Button m_btnOpen = new Button();
        private readonly Button m_btnCancel = new Button();

        public event ProjectSelected eProjectSelected;
        public event JobSelected eJobSelected;

        public FrmJobChooser()
        {
            Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Open job");
            ClientSize = new System.Drawing.Size(420, 320);
            m_lstProjects.SetBounds(10, 10, 195, 260);
            m_lstJobs.SetBounds(215, 10, 195, 260);
            m_btnOpen.SetBounds(240, 285, 80, 25);
            m_btnCancel.SetBounds(330, 285, 80, 25);
            m_btnOpen.Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Open");
            m_btnCancel.Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Cancel");
            m_btnCancel.DialogResult = DialogResult.Cancel;
            // Escape and the Cancel button close the dialog with Cancel and raise no event.
            CancelButton = m_btnCancel;
            m_lstProjects.SelectedIndexChanged += new EventHandler(OnProjectChanged);
            m_lstJobs.DoubleClick += new EventHandler(OnJobChosen);
            m_btnOpen.Click += new EventHandler(OnJobChosen);
            Controls.AddRange(new Control[] { m_lstProjects, m_lstJobs, m_btnOpen, m_btnCancel });
        }

        public void SetProjects(string[] projects)
        {
            m_lstProjects.Items.Clear();
            m_lstProjects.Items.AddRange(projects);
        }

        public void SetJobs(string[] jobs)
        {
            m_lstJobs.Items.Clear();
            m_lstJobs.Items.AddRange(jobs);
        }

        public void ClearProjects()
        {
            m_lstProjects.Items.Clear();
        }

        public void ClearJobs()
        {
            m_lstJobs.Items.Clear();
        }

        public void EnableProjectUI(bool bEnable)
        {
            m_lstProjects.Enabled = bEnable;
        }

        public void EnableJobUI(bool bEnable)
        {
            m_lstJobs.Enabled = bEnable;
            m_btnOpen.Enabled = bEnable;
        }

        /// <summary>
        /// Chooses the project (as a click in the project list does).
        /// </summary>
        public void SelectProject(string strProject)
        {
            // This raises eProjectSelected through SelectedIndexChanged, but only when the
            // selection actually changes. Choosing the project that is already selected raises
            // nothing.
            m_lstProjects.SelectedItem = strProject;
        }

        /// <summary>
        /// Chooses the job and opens it (as a double click in the job list does).
        /// </summary>
        public void OpenJob(string strJob)
        {
            m_lstJobs.SelectedItem = strJob;
            // If no job ends up selected, nothing is raised and the dialog stays open.
            OnJobChosen(this, EventArgs.Empty);
        }

        private void OnProjectChanged(object sender, EventArgs e)
        {
            // Changes that leave nothing selected, such as clearing the list, raise nothing.
            if (m_lstProjects.SelectedItem != null && eProjectSelected != null)
            {
                eProjectSelected((string)m_lstProjects.SelectedItem);
            }
        }

        private void OnJobChosen(object sender, EventArgs e)
        {
            if (m_lstJobs.SelectedItem != null && eJobSelected != null)
            {
                eJobSelected((string)m_lstJobs.SelectedItem);
                // This is set only after the event, so a handler runs while the dialog is still
                // shown. Setting it closes a modal form.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
