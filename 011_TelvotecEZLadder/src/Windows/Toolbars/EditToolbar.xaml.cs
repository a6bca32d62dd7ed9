/*
 * Code-behind for a user control whose constructor only builds its XAML-defined content through
 * InitializeComponent.
 */
namespace Telvotec.EZLadder.Windows.Toolbars
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EditToolbar.xaml
    /// </summary>
    public partial class EditToolbar : UserControl
    {
        #region Constructors

        public EditToolbar()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
