using System;
using System.Windows.Forms;
using ATSIICore.Data;
using ATSIICore.UI;
using GenericGUI;

namespace ATSIICore
{
	/// <summary>
	/// Mediates between the job chooser form and its model, and raises eJobSelectedDelegate once a
	/// job is picked.
	/// </summary>
	public class ControllerJobChooser : IDisposable, IJobChooserController
    {
        #region Data Members
        private FrmJobChooser     m_frmReport;
		private ModelJobChooser	m_modelReport;
		private Shower			m_showerReport;
        private string            m_strProjectSelected;
        #endregion Data Members

        public event JobSelectedDelegate eJobSelectedDelegate;


        #region Constructors
        /// <summary>
        /// Default constructor not allowed.  The form and model passed in to these
        /// constructors can not be null.
        /// </summary>
        protected ControllerJobChooser()
        {

        }
		
		/// <summary>
		/// Initalizes a new instance of the job chooser controller.
		/// </summary>
		/// <param name="frm"></param>
		/// <param name="model"></param>
        /// <param name="shower"></param>
		public ControllerJobChooser(FrmJobChooser frm, ModelJobChooser model, Shower shower)
		{
            if (frm == null)
            {
                throw new ArgumentNullException("frm");
            }
            if (model == null)
			{
				throw new ArgumentNullException("model");
			}
            if (shower == null)
			{
				throw new ArgumentNullException("shower");
			}

            m_frmReport = frm;
            m_modelReport = model;
            m_showerReport = shower;

            // Clearing comes before delegates are attached and the projects are filled, so the
            // form never shows stale lists.
            ResetState();
            AttachDelegates();
            InitForm();
        }
        #endregion Constructors

        #region Private Methods
        /// <summary>
        /// Fills the form with the current projects.
        /// </summary>
        protected void InitForm()
        {
            // Setup the projects
            m_frmReport.SetProjects(m_modelReport.CurrentProjects);
            
            // Setup the controls
            RefreshWidgets();
        }

        /// <summary>
        /// Register event handlers.
        /// </summary>
        protected void AttachDelegates()
        {
            // Removal in DetachDelegates works because delegates built from the same instance
            // method compare equal.
            m_frmReport.eProjectSelected += new ProjectSelected(ProjectSelected);        
            m_frmReport.eJobSelected += new JobSelected(JobSelected);        
        }

        /// <summary>
        /// Unregister event handlers.
        /// </summary>
        protected void DetachDelegates()
        {
            m_frmReport.eProjectSelected -= new ProjectSelected(ProjectSelected);        
            m_frmReport.eJobSelected -= new JobSelected(JobSelected);        
        }

        /// <summary>
        /// Reset the UI to a default state.  Clears the lists of projects and jobs.
        /// </summary>
        private void ResetState()
        {
            m_frmReport.ClearProjects();
            m_frmReport.ClearJobs();

            // This runs again in InitForm, so the widgets are refreshed twice during construction.
            RefreshWidgets();
        }

        /// <summary>
        /// Refresh the UI.  Enables and disables the UI.
        /// </summary>
        protected virtual void RefreshWidgets()
        {
            // Both panels are always enabled here; subclasses can override this to gate the UI on
            // the current selection.
            m_frmReport.EnableProjectUI(true);
            m_frmReport.EnableJobUI(true);
        }

        #endregion Private Methods

        #region Events
        /// <summary>
        /// Closes the dialog.
        /// </summary>
        private void CancelDialog()
		{
            // Handlers are detached before Close, so events raised while closing do not reach this
            // controller.
            Dispose();
            m_frmReport.Close();
        }

        private void ProjectSelected(string strProject)
        {
            m_modelReport.NameOfProjectSelected = strProject;
            m_strProjectSelected = strProject;
            // The project is stored first, because JobSelected later uses it to resolve the job
            // ID.
            m_frmReport.SetJobs(m_modelReport.GetJobNamesForProject(m_strProjectSelected));
            RefreshWidgets();
        }

        private void OnJobSelectedDelegate(string strJob)
        {
            // Copying to a local guards against a subscriber detaching between the null check and
            // the call.
            JobSelectedDelegate handler = eJobSelectedDelegate;
            if (handler != null)
            {
                handler(strJob);
            }
        }

        private void JobSelected(string strJob)
        {
            m_modelReport.NameOfJobSelected = strJob;
            // This relies on a project having been selected earlier; otherwise
            // m_strProjectSelected is still null.
            m_modelReport.SetJobIDFromJobName(m_strProjectSelected, strJob);
            OnJobSelectedDelegate(strJob);
        }

        #endregion Events

        #region IDisposable Members

        public void Dispose()
        {
            // Only handlers are detached; the form, model and shower are not disposed here.
            DetachDelegates();
        }

        #endregion
    }
}
