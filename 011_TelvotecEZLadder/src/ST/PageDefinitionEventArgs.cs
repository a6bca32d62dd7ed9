/*
 * Event data passed to the page header, footer and sizing callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Telvotec.EZLadder.ST
{
    public class PageDefinitionEventArgs : EventArgs
    {
        /// <summary>
        /// 1-based page number: the paginator passes its 0-based index plus one.
        /// </summary>
        public readonly Int32 PageOf;
        public readonly Int32 PageCount;
        /// <summary>
        /// Set by the sizing callback for the paginator to read back.
        /// </summary>
        public Double HeaderHeight;
        public Double FooterHeight;
        public PageDefinitionEventArgs(Block block, Int32 pageOf, Int32 pageCnt)
        {
            this.Block = block;
            PageOf = pageOf;
            PageCount = pageCnt;
        }

        /// <summary>
        /// Starts as an empty paragraph. A handler fills or replaces it with the content to draw,
        /// and null draws nothing.
        /// </summary>
        public Block Block {get;set;}
    }
}
