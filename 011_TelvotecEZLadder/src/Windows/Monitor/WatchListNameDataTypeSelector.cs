/*
 * Picks the name-column template for watch list items. Items whose exact type is WatchListVariable
 * get VariableTemplate, and everything else, including subclasses, gets MemberVariableTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using Telvotec.EZLadder.Framework.WatchList;
using Telvotec.EZLadder.Framework.LDObjs;

namespace Telvotec.EZLadder.Windows.Monitor
{
    public class WatchListNameDataTypeSelector : DataTemplateSelector
    {
        public DataTemplate VariableTemplate { get; set; }
        public DataTemplate MemberVariableTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Compares exact types, so derived types fall through to the member template.
            if (item.GetType() == typeof(WatchListVariable))
            {
                return VariableTemplate;
            }
            return MemberVariableTemplate;
        }
    }
}
