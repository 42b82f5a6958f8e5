/*
 * Asks the user for a target file and writes the docking's current layout to it.
 */
using System;
using System.IO;
using SellaVia.Common;
using Microsoft.Win32;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Layout
{
    internal class SaveUserLayoutCommand : AbstractCommand<RadDocking>
    {
        public SaveUserLayoutCommand()
        {
        }

        public override bool CanExecute(RadDocking parameter)
        {
            return parameter != null;
        }

        public override void Execute(RadDocking parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException("parameter");

            var pSaveDlg = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) };
            if (pSaveDlg.ShowDialog().GetValueOrDefault())
            {
                // FileMode.Create truncates an existing file, so choosing one overwrites it.
                // Cancelling the dialog writes nothing.
                using (FileStream pStream = File.Open(pSaveDlg.FileName, FileMode.Create))
                {
                    parameter.SaveLayout(pStream);
                    pStream.Flush();
                    pStream.Close();
                }
            }
        }
    }
}
