/*
 * Finds the entries in an update info file whose Name matches the installed program's name. It
 * reports whether the file offers a higher version, and when it does, gives the download link and
 * version text.
 */
using System;
using SellaVia.Update.Contracts;

namespace SellaVia.Update
{
    internal class VersionComparer
    {
        #region Public Methods and Operators

        public IUpdateResult Compare(IProgramData data, string infoFilePath)
        {
            bool wasSearched = false;
            var result = new UpdateResult();

            // read all available programs from update info file.
            UpdateInfoModel model = new UpdateInfoModel();
            model.Load(infoFilePath);

            // compare each program with the requested program-data.
            foreach (ProgramUpdateData program in model.Programs)
            {
                // Names match case-sensitively. If several entries match, the last one decides the
                // result.
                if (data.Name.Equals(program.Name))
                {
                    wasSearched = true;

                    // Installed numbers use Int32.Parse and throw on null or non-numeric text.
                    // Remote numbers below fall back to 0 through TryParse.
                    Version vInstalled = new Version(Int32.Parse(data.MajorRelease), Int32.Parse(data.MinorRelease), Int32.Parse(data.Build), Int32.Parse(data.Revision));

                    int majorNumber;
                    Int32.TryParse(program.MajorRelease, out majorNumber);
                    int minorNumber;
                    Int32.TryParse(program.MinorRelease, out minorNumber);
                    int buildNumber;
                    Int32.TryParse(program.Build, out buildNumber);
                    int revisionNumber;
                    Int32.TryParse(program.Revision, out revisionNumber);

                    Version vRemote = new Version(majorNumber, minorNumber, buildNumber, revisionNumber);

                    var comparisonResult = vInstalled.CompareTo(vRemote);

                    if (comparisonResult < 0)
                    {
                        result.Status = UpdateState.NewVersionAvailable;
                        result.UpdateLink = program.Link;
                        // TrimEnd drops trailing dots left by empty parts. For example, 2, 1,
                        // empty, empty gives 2.1.
                        result.Version = (String.Format("{0}.{1}.{2}.{3}", program.MajorRelease, program.MinorRelease, program.Build, program.Revision)).TrimEnd(new char[] { '.' });
                    }
                    else
                    {
                        result.Status = UpdateState.NoNewerVersion;
                    }
                }
            }

            if (!wasSearched)
            {
                result.Status = UpdateState.NoNewerVersion;
            }

            return result;
        }
        #endregion
    }
}
