using System.Drawing;
using System.Windows.Forms;

namespace Telvotec.Communications
{
    public static class FormHelper
    {
        /// <summary>
        /// The bounds of the working areas of all screens together.
        /// </summary>
        public static Rectangle GetAllScreensWorkingArea()
        {
            Rectangle area = Rectangle.Empty;
            foreach (Screen screen in Screen.AllScreens)
                area = area.IsEmpty ? screen.WorkingArea : Rectangle.Union(area, screen.WorkingArea);
            return area;
        }

        /// <summary>
        /// Moves a form whose title bar lies on no screen (e.g. a saved location of a screen that
        /// is gone) onto the primary screen.
        /// </summary>
        public static void VerifyDisplayedInWorkingArea(Form form)
        {
            Rectangle titleBar = new Rectangle(form.Left, form.Top, form.Width, SystemInformation.CaptionHeight);
            foreach (Screen screen in Screen.AllScreens)
                if (screen.WorkingArea.IntersectsWith(titleBar))
                    return;
            form.Location = Screen.PrimaryScreen.WorkingArea.Location;
        }
    }
}
