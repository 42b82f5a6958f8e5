/*
 * Base class for printable report contents. Derived classes draw the page body in the internal
 * Draw. The explicit IPrintingSubject.Draw first prepares the Graphics (millimetre units,
 * landscape rotation, clip to the frame's text area), then calls Draw, then derives PageCount from
 * the frame's current row. The printer, frame and provider are fixed at construction and shared
 * with derived classes.
 */
using SellaVia;
using System;
using System.Drawing;

namespace VALDEZO.Printing
{
    internal abstract class APrintingSubject : IPrintingSubject
    {
        #region Constructor

        protected APrintingSubject(Print_PHYSICAL printer, PageFrame pageFrame, IServiceProvider serviceContainer)
        {
            Printer = printer;
            PageFrame = pageFrame;
            ServiceContainer = serviceContainer;
        }
        #endregion

        #region Implementation of IPrintingSubject

        public bool ColorBlackWhite { get; set; }

        public bool OptimizedForFax { get; set; }
        public int PageCount { get; private set; }

        void IPrintingSubject.Draw(Graphics g, int page)
        {
            g.PageUnit = GraphicsUnit.Millimeter;
            g.PageScale = 1;          
            //gegebenenfalls auf querformat umrechnen
            if (Printer.PrintDocument.DefaultPageSettings.Landscape)
                Printer.Drive270(ref g);
            //Textbereich
            g.SetClip(PageFrame.ClientBound);
            // This runs after the setup above, so derived drawing gets millimetre coordinates and
            // the clip. The page count read next depends on the rows this call advanced.
            Draw(g, page);
            //Seitenanzahl fertigstellen
            PageCount = PageFrame.get_PageOfRow(PageFrame.Row - 1);
        }

        internal abstract void Draw(Graphics g, int page);

        #endregion

        #region Private Properties


        protected Print_PHYSICAL Printer { get; private set; }

        protected PageFrame PageFrame { get; private set; }

        protected IServiceProvider ServiceContainer { get; private set; }

        #endregion
    }
}
