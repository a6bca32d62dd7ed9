/*
 * Holds page layout settings, plus the callbacks the ST document paginator calls to size and draw
 * each page's header and footer.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvotec.EZLadder.ST
{
    public class PageDefinition
    {
        /// <summary>
        /// Width is applied to both the left and right sides, and height to both the top and
        /// bottom.
        /// </summary>
        Size margin;
        Double headerHeight;
        Double footerHeight;

        public EventHandler<PageDefinitionEventArgs> FormatHeader;
        public EventHandler<PageDefinitionEventArgs> FormatFooter;
        /// <summary>
        /// Called before each page is laid out. The handler writes HeaderHeight and FooterHeight
        /// into the event args.
        /// </summary>
        public EventHandler<PageDefinitionEventArgs> GetHeaderFooterSize;

        public Size Margin
        {
            get { return margin; }
            set { margin = value; }
        }
        public Double HeaderHeight
        {
            get 
            {
                // A negative stored value reads as 0, so the layout subtraction never enlarges the
                // body area. The raw value is still kept.
                if (headerHeight < 0) 
                    return 0; 
                return headerHeight; 
            }
            set { headerHeight = value; }
        }
        public Double FooterHeight
        {
            get 
            {
                if (footerHeight < 0)
                    return 0; 
                return footerHeight; 
            }
            set { footerHeight = value; }
        }


    }
}
