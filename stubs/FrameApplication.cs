// Stands in for the host framework: editor frame groups and view frames (Siemens.Automation.FrameApplication).
// Each view is shown in a tab of a window; a view frame is visible while its tab is the selected one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics;

namespace Siemens.Automation.FrameApplication
{
    /// <summary>
    /// The frame in which the host shows one view.
    /// </summary>
    public interface IViewFrame
    {
        /// <summary>Whether the view is shown.</summary>
        bool Visible { get; }

        /// <summary>Raised when the view is shown or hidden.</summary>
        event EventHandler VisibleChanged;

        /// <summary>Whether the frame can be activated.</summary>
        bool CanActivate { get; }

        /// <summary>The caption of the view's tab.</summary>
        string Caption { get; set; }

        /// <summary>Shows the view in front of the others of its group.</summary>
        void Activate(bool setFocus);
    }

    /// <summary>
    /// A group of editor views, e.g. the tabs of an editor.
    /// </summary>
    public interface IEditorFrameGroup
    {
        /// <summary>Loads the view DLC of the given name and shows it for the payload.</summary>
        IViewFrame Show(string viewId, object payload);
    }

    /// <summary>
    /// What the host needs of a view DLC.
    /// </summary>
    public interface IViewStarter
    {
        /// <summary>The working context the view runs in.</summary>
        IWorkingContext WorkingContext { get; set; }

        /// <summary>The control that shows the view.</summary>
        Control Control { get; }

        /// <summary>The frame that the view is shown in.</summary>
        IViewFrame ViewFrame { get; set; }

        /// <summary>Hands the view its payload.</summary>
        void SetPayload(object payload);

        /// <summary>Closes the view.</summary>
        void Close();
    }

    /// <summary>
    /// An editor frame group that shows its views as the tabs of a tab control.
    /// </summary>
    public class EditorFrameGroup : IEditorFrameGroup
    {
        private readonly IWorkingContext m_WorkingContext;
        private readonly TabControl m_TabControl;
        private readonly List<IViewStarter> m_Views = new List<IViewStarter>();
        private readonly List<ViewFrame> m_Frames = new List<ViewFrame>();
        private ViewFrame m_VisibleFrame;
        private bool m_Showing;

        /// <summary>Creates the group on a tab control.</summary>
        public EditorFrameGroup(IWorkingContext workingContext, TabControl tabControl)
        {
            m_WorkingContext = workingContext;
            m_TabControl = tabControl;
            m_TabControl.SelectedIndexChanged += (sender, e) =>
            {
                if (!m_Showing && m_TabControl.SelectedIndex >= 0)
                {
                    Select(m_Frames[m_TabControl.SelectedIndex]);
                }
            };
        }

        /// <summary>The views of the group, in the order they were shown.</summary>
        public IList<IViewStarter> Views
        {
            get { return m_Views; }
        }

        /// <summary>Loads the view DLC, sets its payload and view frame, and places its control in a new tab.</summary>
        public IViewFrame Show(string viewId, object payload)
        {
            IViewStarter view = (IViewStarter)m_WorkingContext.DlcManager.Load(viewId);
            TabPage page = new TabPage(viewId.Substring(viewId.LastIndexOf('.') + 1));
            ViewFrame frame = new ViewFrame(this, page);
            m_Showing = true;
            try
            {
                m_TabControl.TabPages.Add(page);
                m_Frames.Add(frame);
                m_Views.Add(view);
                view.WorkingContext = m_WorkingContext;
                view.SetPayload(payload);
                view.ViewFrame = frame;
                Control control = view.Control;
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
            }
            finally
            {
                m_Showing = false;
            }
            return frame;
        }

        /// <summary>
        /// Shows the group once its views are placed: the activated view, else the first, becomes visible.
        /// </summary>
        public void Display()
        {
            if (m_VisibleFrame == null && m_Frames.Count > 0)
            {
                Select(m_Frames[0]);
            }
            else if (m_VisibleFrame != null)
            {
                m_TabControl.SelectedTab = m_VisibleFrame.Page;
                m_VisibleFrame.RaiseVisibleChanged();
            }
        }

        /// <summary>Closes every view and removes the tabs.</summary>
        public void CloseAll()
        {
            foreach (IViewStarter view in m_Views)
            {
                view.Close();
            }
            m_Views.Clear();
            m_Frames.Clear();
            m_VisibleFrame = null;
            m_Showing = true;
            m_TabControl.TabPages.Clear();
            m_Showing = false;
        }

        internal bool IsVisible(ViewFrame frame)
        {
            return m_VisibleFrame == frame;
        }

        internal void Select(ViewFrame frame)
        {
            if (m_VisibleFrame == frame)
            {
                return;
            }
            ViewFrame hidden = m_VisibleFrame;
            m_VisibleFrame = frame;
            bool showing = m_Showing;
            m_Showing = true;
            m_TabControl.SelectedTab = frame.Page;
            m_Showing = showing;
            if (hidden != null)
            {
                hidden.RaiseVisibleChanged();
            }
            frame.RaiseVisibleChanged();
        }
    }

    /// <summary>
    /// The frame of one view: one tab of its group.
    /// </summary>
    public class ViewFrame : IViewFrame
    {
        private readonly EditorFrameGroup m_Group;

        internal ViewFrame(EditorFrameGroup group, TabPage page)
        {
            m_Group = group;
            Page = page;
        }

        /// <summary>Raised when the view is shown or hidden.</summary>
        public event EventHandler VisibleChanged;

        internal TabPage Page { get; private set; }

        /// <summary>Whether the view's tab is the selected one.</summary>
        public bool Visible
        {
            get { return m_Group.IsVisible(this); }
        }

        /// <summary>Whether the frame can be activated: always.</summary>
        public bool CanActivate
        {
            get { return true; }
        }

        /// <summary>The caption of the view's tab.</summary>
        public string Caption
        {
            get { return Page.Text; }
            set { Page.Text = value; }
        }

        /// <summary>Selects the view's tab.</summary>
        public void Activate(bool setFocus)
        {
            m_Group.Select(this);
        }

        internal void RaiseVisibleChanged()
        {
            VisibleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
