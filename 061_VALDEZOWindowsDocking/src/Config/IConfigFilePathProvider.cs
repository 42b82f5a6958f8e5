/*
 * Supplies the path of a layout file for loading.
 */
using System;

namespace VALDEZO.Windows.Docking.Config
{
    public interface IConfigFilePathProvider
    {
        String ConfigFilePath { get; }
    }
}
