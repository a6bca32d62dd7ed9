using System.Windows;
using System.Windows.Controls;

namespace Telvotec.EZLadder.Windows
{
    /// <summary>
    /// A password box whose Password can be bound, for the user password list.
    /// </summary>
    public class BindablePasswordBox : Decorator
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(BindablePasswordBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
            {
                var box = ((BindablePasswordBox)d).passwordBox;
                if (box.Password != (string)e.NewValue) box.Password = (string)e.NewValue ?? "";
            }));

        private readonly PasswordBox passwordBox = new PasswordBox();

        public BindablePasswordBox()
        {
            Child = passwordBox;
            passwordBox.PasswordChanged += (s, e) => Password = passwordBox.Password;
        }

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }
    }
}
