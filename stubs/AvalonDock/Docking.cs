// Stand-in for AvalonDock: panes are stacked, documents are tabs, and the layout file records
// which contents are hidden. Only the members the ST function editor calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AvalonDock
{
    public enum DockableContentState { Docked, Hidden }

    public class DeserializationCallbackEventArgs : EventArgs
    {
        public DeserializationCallbackEventArgs(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>
    /// Here this is a plain StackPanel: the attached ResizeWidth and ResizeHeight values are stored
    /// but never used for layout, unlike AvalonDock's ResizingPanel, which sizes its children by
    /// them.
    /// </summary>
    public class ResizingPanel : StackPanel
    {
        public static readonly DependencyProperty ResizeWidthProperty = DependencyProperty.RegisterAttached("ResizeWidth", typeof(GridLength), typeof(ResizingPanel));
        public static readonly DependencyProperty ResizeHeightProperty = DependencyProperty.RegisterAttached("ResizeHeight", typeof(GridLength), typeof(ResizingPanel));
        public static GridLength GetResizeWidth(DependencyObject o) { return (GridLength)o.GetValue(ResizeWidthProperty); }
        public static void SetResizeWidth(DependencyObject o, GridLength v) { o.SetValue(ResizeWidthProperty, v); }
        public static GridLength GetResizeHeight(DependencyObject o) { return (GridLength)o.GetValue(ResizeHeightProperty); }
        public static void SetResizeHeight(DependencyObject o, GridLength v) { o.SetValue(ResizeHeightProperty, v); }
    }

    public class DockablePane : TabControl { }

    /// <summary>Choosing a tab makes its document the active one.</summary>
    public class DocumentPane : TabControl
    {
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ((SelectedItem as TabItem)?.Content as ManagedContent)?.Activate();
        }
    }

    public abstract class ManagedContent : ContentControl
    {
        public string Title { get; set; }
        internal DockingManager Manager;

        public void Show(DockingManager manager)
        {
            Manager = manager;
            OnShow();
        }

        public void Activate()
        {
            if (Parent is TabItem tab) tab.IsSelected = true;
            if (Manager != null) Manager.ActiveContent = this;
        }

        protected virtual void OnShow() { }
    }

    public class DockableContent : ManagedContent
    {
        public DockableContentState State { get; set; }
        protected override void OnShow() { State = DockableContentState.Docked; }
    }

    public class DocumentContent : ManagedContent
    {
        /// <summary>The stand-in's tabs are never closed, so it is never raised.</summary>
        public event EventHandler<CancelEventArgs> Closing { add { } remove { } }
        public event EventHandler IsActiveDocumentChanged;

        public bool IsActiveDocument { get { return Manager != null && Manager.ActiveDocument == this; } }

        public void Show()
        {
            Show(Manager);
        }

        protected override void OnShow()
        {
            if (Manager == null || Manager.Documents.Contains(this)) return;
            Manager.Documents.Add(this);
            var pane = Manager.FindPane<DocumentPane>(Manager);
            if (pane != null) pane.Items.Add(new TabItem { Header = Title, Content = this });
        }

        internal void RaiseActiveChanged() { IsActiveDocumentChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class DockingManager : ContentControl
    {
        public delegate void DeserializationCallbackHandler(object sender, DeserializationCallbackEventArgs e);
        public event DeserializationCallbackHandler DeserializationCallback;

        public ObservableCollection<DocumentContent> Documents { get; } = new ObservableCollection<DocumentContent>();

        public ManagedContent ActiveDocument { get; private set; }

        private ManagedContent activeContent;
        public ManagedContent ActiveContent
        {
            get { return activeContent; }
            set
            {
                activeContent = value;
                if (value is DocumentContent doc && ActiveDocument != doc)
                {
                    var old = ActiveDocument as DocumentContent;
                    ActiveDocument = doc;
                    old?.RaiseActiveChanged();
                    doc.RaiseActiveChanged();
                }
            }
        }

        /// <summary>Writes the name and state of every named dockable content.</summary>
        public void SaveLayout(string file)
        {
            // AvalonDock's own layout file also holds the panes, their sizes and floating windows;
            // this one holds nothing more, so restoring it changes no size or position.
            new XElement("Layout", Dockables().Select(d => new XElement("Content", new XAttribute("Name", d.Name), new XAttribute("State", d.State)))).Save(file);
        }

        /// <summary>Gives each named content the state the layout file holds for it.</summary>
        public void RestoreLayout(string file)
        {
            foreach (var e in XElement.Load(file).Elements("Content"))
            {
                string name = (string)e.Attribute("Name");
                DeserializationCallback?.Invoke(this, new DeserializationCallbackEventArgs(name));
                var content = Dockables().FirstOrDefault(d => d.Name == name);
                if (content != null) content.State = (DockableContentState)Enum.Parse(typeof(DockableContentState), (string)e.Attribute("State"));
            }
        }

        private System.Collections.Generic.IEnumerable<DockableContent> Dockables()
        {
            return LogicalDescendants(this).OfType<DockableContent>().Where(d => !string.IsNullOrEmpty(d.Name));
        }

        internal T FindPane<T>(DependencyObject root) where T : class
        {
            return LogicalDescendants(root).OfType<T>().FirstOrDefault();
        }

        private static System.Collections.Generic.IEnumerable<object> LogicalDescendants(DependencyObject root)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                yield return child;
                if (child is DependencyObject d)
                    foreach (object c in LogicalDescendants(d)) yield return c;
            }
        }
    }
}
