/*
 * Edits the master password and the user password list of a ProjectSettings. The dialog works on
 * clones of the user entries held in an observable collection, so closing it without OK leaves the
 * settings untouched. OK writes the master password and replaces the user list with the edited
 * entries. The grid is built in code: a description column, a password column, and one checkbox
 * column per permission property tagged with PasswordPermissionAttribute. The user list and OK are
 * enabled only while the master password is unchanged or matches its verify box.
 */
using Telvotec.EZLadder.Windows;
using Telvotec.LDDLL;
using Telvotec.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvotec.EZLadder.Windows
{
    /// <summary>
    /// Interaction logic for UserPasswordSetupWindow.xaml
    /// </summary>
    public partial class UserPasswordSetupWindow : Window
    {
        /// <summary>
        /// Bound as the list's ItemsSource, so adding or removing entries here updates the grid
        /// directly.
        /// </summary>
        public ObservableCollection<ProjectSettings.PasswordPermissions> PasswordPermissions { get; set; }
        ProjectSettings projectSettings;

        public UserPasswordSetupWindow(ProjectSettings projectSettings)
        {
            this.projectSettings = projectSettings;
            PasswordPermissions = new ObservableCollection<ProjectSettings.PasswordPermissions>();
            InitializeComponent();

            passwordBoxMaster.Password = projectSettings.passwords.MasterPassword;
            foreach (var u in projectSettings.passwords.UserPasswords)
            {
                // Clones keep edits away from the project until OK is pressed.
                PasswordPermissions.Add(u.Clone());
            }
            PopulateListView();
        }

        private void PopulateListView()
        {
            // Items cannot be changed while ItemsSource is set, so the source is detached before
            // clearing.
            listViewPasswords.ItemsSource = null;
            listViewPasswords.Items.Clear();
            GridView view = new GridView();

            view.Columns.Add(new GridViewColumn() { Header = "Description", Width = 100, CellTemplate = CreateListViewCellTemplate("Description", typeof(TextBox), 100) });
            view.Columns.Add(new GridViewColumn() { Header = "Password", Width = 100, CellTemplate = CreateListViewCellTemplate("Password", typeof(BindablePasswordBox), 100) });

            var pp = typeof(ProjectSettings.PasswordPermissions);
            // Public fields of Passwords, searched below for bool switches tagged with the same
            // permission flag.
            System.Reflection.FieldInfo[] fi = typeof(ProjectSettings.Passwords).GetFields();

            foreach (var mi in pp.GetProperties())
            {
                Attribute[] attributes = Attribute.GetCustomAttributes(mi, typeof(ProjectSettings.PasswordPermissionAttribute));

                foreach (var a in attributes)
                {
                    if (a is ProjectSettings.PasswordPermissionAttribute)
                    {
                        var pa = a as ProjectSettings.PasswordPermissionAttribute;
                        // Collects the values of bool fields in Passwords that carry the same flag
                        // as this property.
                        var q = fi.Where(f => f.FieldType == typeof(bool) && Attribute.GetCustomAttribute(f, typeof(ProjectSettings.PasswordPermissionAttribute)) != null && (Attribute.GetCustomAttribute(f, typeof(ProjectSettings.PasswordPermissionAttribute)) as ProjectSettings.PasswordPermissionAttribute).PermissionsFlag == pa.PermissionsFlag).Select(f => (bool)f.GetValue(projectSettings.passwords));
                        // A column is hidden only when exactly one matching switch exists and it
                        // is false. The shown Passwords class has no tagged fields, so q is empty
                        // and every permission column is added.
                        if (q.Count() != 1 || q.First())                        {
                            string sDescription = StringEnum.GetStringValue(pa.PermissionsFlag);
                            // The checkbox binds to the property by name, for example
                            // IsAllowedMonitor, whose setter sets or clears the bit.
                            view.Columns.Add(new GridViewColumn() { Header = sDescription, Width = 100, CellTemplate = CreateListViewCellTemplateCheckbox(mi.Name, 100) });
                        }
                    }
                }

            }

            listViewPasswords.View = view;
            listViewPasswords.ItemsSource = PasswordPermissions;
        }
        /// <summary>
        /// Builds a cell template sized 12 units narrower than its column. A TextBox cell stacks a
        /// read-only TextBlock and an editing TextBox, both bound to the same property, with their
        /// styles looked up by resource key. A password cell binds BindablePasswordBox.Password
        /// instead.
        /// </summary>
        DataTemplate CreateListViewCellTemplate(string bindingName, Type editType, double width)
        {
            DataTemplate dt = new DataTemplate();
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory edit = new FrameworkElementFactory(editType);

            grid.SetValue(Grid.WidthProperty, width - 12);

            if (editType == typeof(TextBox))
            {
                FrameworkElementFactory text = new FrameworkElementFactory(typeof(System.Windows.Controls.TextBlock));

                // TryFindResource returns null when the key is missing, and the control then keeps
                // its default style.
                edit.SetValue(TextBox.StyleProperty, TryFindResource("ListViewSelected_Visibilty"));
                edit.SetBinding(TextBox.TextProperty, new Binding(bindingName));

                text.SetBinding(TextBlock.TextProperty, new Binding(bindingName));
                text.SetValue(TextBlock.StyleProperty, TryFindResource("ListViewUnSelected_Visibilty"));

                grid.AppendChild(text);
            }
            else if (editType == typeof(BindablePasswordBox))
            {
                edit.SetBinding(BindablePasswordBox.PasswordProperty, new Binding(bindingName));
                edit.SetValue(BindablePasswordBox.StyleProperty, TryFindResource("ListViewSelected_IsEnabled"));
            }
            grid.AppendChild(edit);

            dt.VisualTree = grid;

            return dt;
        }
        /// <summary>
        /// Same layout as the text template, but holds one centred CheckBox bound to a bool
        /// property.
        /// </summary>
        DataTemplate CreateListViewCellTemplateCheckbox(string bindingName, double width)
        {
            DataTemplate dt = new DataTemplate();
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            FrameworkElementFactory edit = new FrameworkElementFactory(typeof(CheckBox));

            grid.SetValue(Grid.WidthProperty, width - 12);

            edit.SetBinding(CheckBox.IsCheckedProperty, new Binding(bindingName));
            edit.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            edit.SetValue(CheckBox.StyleProperty, TryFindResource("ListViewSelected_IsEnabled"));
            grid.AppendChild(edit);

            dt.VisualTree = grid;

            return dt;
        }
        /// <summary>
        /// Enables editing when the master box still holds the stored master and the verify box is
        /// empty, or when both boxes match. For example, with stored master "abc": box "abc" and
        /// empty verify enables; box "abd" and empty verify disables until verify is also "abd".
        /// </summary>
        private void passwords_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if ((passwordBoxMaster.Password == projectSettings.passwords.MasterPassword && passwordBoxVerifyMaster.Password.Length <= 0) ||
                passwordBoxMaster.Password == passwordBoxVerifyMaster.Password)
            {
                groupBoxPasswords.IsEnabled = true;
                buttonOk.IsEnabled = true;
            }
            else
            {
                groupBoxPasswords.IsEnabled = false;
                buttonOk.IsEnabled = false;
            }
        }
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            PasswordPermissions.Add(new ProjectSettings.PasswordPermissions());
            // Selects the new blank row so it can be edited at once.
            listViewPasswords.SelectedIndex = listViewPasswords.Items.Count - 1;
        }
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            // The selection is copied first because removing items changes SelectedItems during
            // enumeration.
            foreach (var p in listViewPasswords.SelectedItems.Cast<ProjectSettings.PasswordPermissions>().Select(p => p).ToList())
            {
                PasswordPermissions.Remove(p);
            }
        }
        /// <summary>
        /// The edited clones themselves become the project's entries, replacing the previous
        /// objects.
        /// </summary>
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            projectSettings.passwords.MasterPassword = passwordBoxMaster.Password;
            projectSettings.passwords.UserPasswords.Clear();

            foreach (var u in PasswordPermissions)
            {
                projectSettings.passwords.UserPasswords.Add(u);
            }

            this.DialogResult = true;
            this.Close();
        }
        /// <summary>
        /// Shows the dialog modally, owned by a WinForms form, through WindowExtensions.
        /// </summary>
        static public bool? ShowDialog(System.Windows.Forms.Form form, ProjectSettings projectSettings)
        {
            UserPasswordSetupWindow upsw = new UserPasswordSetupWindow(projectSettings);

            return upsw.ShowDialog(form);
        }
    }
}
