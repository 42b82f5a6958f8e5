/*
 * Builds a batch core chosen by the model's source-file extension, compared in upper case, and
 * optionally shows a window bound to that core before returning it.
 */
using System.Windows;
using System.IO;


namespace VALDEZO.Batch
{
	class Factory
	{
		public static VALDEZO.Contracts.IBatchCore GetBatchCore( Model model, bool withWindow)
		{
            var sourceFileInfo = new FileInfo(model.SourceFile);
            VALDEZO.Contracts.IBatchCore batchCore;

            switch (sourceFileInfo.Extension.ToUpper())
            {
                case ".CSV":
                    batchCore = new CSVFileBatchCore(model);
                    break;
                case ".VALDEZO":
                    batchCore = new VALDEZOFileBatchCore(model);
                    break;
                // Unknown extensions return null before any window opens, and Program then stops
                // its remaining jobs.
                default:
                    return null;
            }

            // Show windows
			if (withWindow)
			{
				VALDEZO.Batch.UI.BatchWindow window = new VALDEZO.Batch.UI.BatchWindow( batchCore);
				window.Show();
			}

			return batchCore;
		}
	}
}
