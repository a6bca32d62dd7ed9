/*
 * Wraps another WPF paginator to add a header and footer to every printed page. The constructor
 * shrinks the inner paginator's page size by the margins, the header and footer heights, and two
 * 25-unit gaps. GetPage then renders the inner page and stacks the header, body and footer visuals
 * at fixed offsets on a full-size page. The page count is taken from the inner paginator when page
 * 0 is requested and cached for the callbacks, so pages should be requested starting at 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telvotec.EZLadder.ST
{
    public class STDocumentPaginator : DocumentPaginator
    {
        private Size pageSize;
        /// <summary>
        /// Gap kept between the header and the body, and between the body and the footer.
        /// </summary>
        private int minimalOffset = 25;
        private DocumentPaginator paginator;
        private PageDefinition pageDef;
        private int pageCount;

        public STDocumentPaginator(DocumentPaginator paginator, Size PageSize, PageDefinition pd)
        {
            this.pageSize = PageSize;
            this.paginator = paginator;
            this.pageDef = pd;

            // Example: an 816 by 1056 page with 50 by 50 margins, header 40 and footer 30 gives an
            // inner area of 716 by 836 (1056 minus 50, 40, 30 and 100).
            paginator.PageSize = new Size(pageSize.Width - pd.Margin.Width * 2,
                                          pageSize.Height - 2 * minimalOffset - pd.HeaderHeight - pd.FooterHeight - pd.Margin.Height * 2);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // When a sizing callback is set, header and footer heights are refreshed and the inner
            // page size recomputed before each page is produced. On page 0 the callback sees a
            // page count of 0, because the count is cached only afterwards.
            if (pageDef.GetHeaderFooterSize != null)
            {
                PageDefinitionEventArgs e = new PageDefinitionEventArgs(new Paragraph(), pageNumber + 1, pageCount);
                pageDef.GetHeaderFooterSize(this, e);
                pageDef.HeaderHeight = e.HeaderHeight;
                pageDef.FooterHeight = e.FooterHeight;
                paginator.PageSize = new Size(pageSize.Width - pageDef.Margin.Width * 2,
                                               pageSize.Height - (minimalOffset * 2 + e.HeaderHeight + e.FooterHeight + pageDef.Margin.Height * 2));
            }

            DocumentPage docPage = paginator.GetPage(pageNumber);

            if (pageNumber == 0)
            {
                if (!paginator.IsPageCountValid)
                { 
                    paginator.ComputePageCount();
                }
                // Cached so the header and footer callbacks can show page X of Y.
                pageCount = paginator.PageCount;
            }

            ContainerVisual cm = new ContainerVisual();

            if (pageDef.FormatHeader != null)
            {
                PageDefinitionEventArgs e = new PageDefinitionEventArgs(new Paragraph(), pageNumber + 1, pageCount);
                pageDef.FormatHeader(this, e);

                if (e.Block != null)
                {
                    ContainerVisual hf = getPartVisual(e.Block as Block, pageNumber);
                    // The header sits at the top-left margin corner.
                    hf.Offset = new Vector(pageDef.Margin.Width, pageDef.Margin.Height);

                    cm.Children.Add(hf);
                }
            }

            ContainerVisual cm2 = new ContainerVisual();
            cm2.Children.Add(docPage.Visual);
            // Continuing the example, the body starts at 40 + 50 + 25 = 115 and, being 836 tall,
            // ends at 951.
            cm2.Offset = new Vector(pageDef.Margin.Width, pageDef.HeaderHeight + pageDef.Margin.Height + minimalOffset);
            cm.Children.Add(cm2);

            if (pageDef.FormatFooter != null)
            {
                PageDefinitionEventArgs e = new PageDefinitionEventArgs(new Paragraph(), pageNumber + 1, pageCount);
                pageDef.FormatFooter(this, e);

                if (e.Block != null)
                {
                    ContainerVisual hf = getPartVisual(e.Block as Block, pageNumber);

                    // Placed to start where the body ends: 1056 - 30 - 50 - 25 = 951 in the
                    // example.
                    hf.Offset = new Vector(pageDef.Margin.Width, pageSize.Height - pageDef.FooterHeight - pageDef.Margin.Height - minimalOffset);

                    cm.Children.Add(hf);
                }
            }

            // The returned page uses the outer page size but keeps the inner page's bleed and
            // content boxes.
            DocumentPage docPage2 = new DocumentPage(cm, new Size(pageSize.Width, pageSize.Height), docPage.BleedBox, docPage.ContentBox);

            return docPage2;
        }

        public override bool IsPageCountValid
        {
            get { return paginator.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return paginator.PageCount; }
        }

        public override Size PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                // Only stores the new size. The inner page size is recomputed from it only when a
                // sizing callback is set.
                pageSize = value;
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return paginator.Source; }
        }

        private ContainerVisual getPartVisual(Block block, int pageNo)
        {
            // Renders the block through a throwaway FlowDocument at the body width with infinite
            // column width, so the text lays out in one column. Only the first page of that
            // document is used.
            var doc = new FlowDocument
            {
                ColumnWidth = double.PositiveInfinity,
                PageWidth = paginator.PageSize.Width,
                Blocks = { block }
            };
            return (ContainerVisual)((IDocumentPaginatorSource)doc).DocumentPaginator.GetPage(0).Visual;
        }
    }
}
