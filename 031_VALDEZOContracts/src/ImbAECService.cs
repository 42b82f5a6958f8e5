/*
 * Defines a service started from a string array through Init, with Load, Calculation, Print and
 * Save steps. It exposes a CultureInfo, temporary and input paths, file names, an output prefix
 * and a version string.
 */
using SellaVia.Common;
using System;

namespace VALDEZO.Contracts
{
    public interface ImbAECService : IService
    {
        /// <summary>
        /// Culture is a CultureInfo, which can govern how numbers and text are formatted.
        /// </summary>
        System.Globalization.CultureInfo Culture { get; }
        String TmpFileName { get; }
        String TmpOutputPath { get; }
        String OutputPrefix { get; }
        String InputPath { get; }
        String InputFilename { get; }

        String Version { get; }

        void Init(String[] args);
        void Load();
        void Calculation();
        void Print();
        void Save();
        
    }
}
