namespace Telvotec.EZLadder.Windows.Toolbars
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Base class for tolbars supporting MFC cmmands
    /// </summary>
    class EZToolBar : System.Windows.Controls.ToolBar
    {
        #region Fields

        /// <summary>
        /// Kept so the ids passed to Init stay with the toolbar.
        /// </summary>
        private int[] commandIds;

        #endregion Fields

        #region Constructors

        public EZToolBar() :base()
        {
            Background = SystemColors.MenuBarBrush;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initialize the toolbar with list of command IDs, one fore each toolbar button
        /// </summary>
        /// <param name="commandIds">command IDs for each toolbar button</param>
        public void Init(int[] commandIds)
        {
            this.commandIds = commandIds;
            // A null or empty array leaves every button at its default id of -1, so clicks post
            // nothing.
            if (commandIds != null && commandIds.Length >= 1)
            {
                SetMfcCommandIds(commandIds);
            }
        }

        /// <summary>
        /// Iterate the toolbars, and their buttons. Set the MFC command IDs on buttons
        /// </summary>
        /// <param name="commandIds"></param>
        private void SetMfcCommandIds(int[] commandIds)
        {
            // Ids are assigned in visual-tree order, so the Nth ToolbarButton found gets
            // commandIds[N]. The visual tree must already exist when Init is called, or no button
            // gets an id.
            int ii = 0;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(this, i);
                if (child is System.Windows.Controls.Primitives.ToolBarPanel)
                {
                    for (int j = 0; j < VisualTreeHelper.GetChildrenCount(child); j++)
                    {
                        ToolbarButton toolBar = VisualTreeHelper.GetChild(child, j) as ToolbarButton;
                        // Other children such as combo boxes are skipped and do not use up an id.
                        if (toolBar != null)
                        {
                            toolBar.MfcCommandId = commandIds[ii];
                            ii++;
                            // Stops when the ids run out, so any buttons beyond that keep -1. If
                            // there are more ids than buttons, the extras are ignored.
                            if (ii >= commandIds.Length)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        #endregion Methods
    }
}
