/*
 * Loads drawing files into an Eyeshot model as background work units and colours named blocks of
 * the loaded rail drawing. Each unit builds its readers in DoWork, keeps them in _ra, and passes
 * each reader to the model's DoWork. WorkCompleted then clears the scene's entities and calls
 * AddToScene on every reader. _ra is the state shared between the two steps: when it is null,
 * WorkCompleted leaves the scene as it was. DWGWorkUnit reads a single rail file from the
 * assembly's folder and then colours the rail, anchor and anchor-connection blocks.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Translators;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using devDept.Eyeshot.Entities;

namespace VALDEZO.Windows.Controls.Graphic3D.New.DWG
{
    /// <summary>
    /// Constant names for one drawing file and for two block names inside it.
    /// </summary>
    internal class DWGBlocks
    {
        internal const string HTACE3817_DWG = "VALDEZO-CE 38_17-FV-100-Vf.DWG";
        internal const string HTACE3817_RAIL = "5_PART_VALDEZO_CE_38_17_FV_100_Vf_R_in_ASM_VALDEZO_CE_38_17_FV_100_Vf";
        internal const string HTACE3817_ANCHOR1 = "4_PART_VALDEZO_CE_38_17_FV_100_Vf_P2_in_ASM_VALDEZO_CE_38_17_FV_100_Vf";
    }

    /// <summary>
    /// Work unit that creates one reader for each entry of BoltElementProperties and uses each
    /// entry's FileName as given, without adding a folder.
    /// </summary>
    public class DWGBoltWorkUntit : WorkUnit
    {
        #region Fields
        /// <summary>
        /// Readers created in DoWork and read again in WorkCompleted; null when there was nothing
        /// to load.
        /// </summary>
        private List<ReadFileAsync> _ra;
        private readonly devDept.Eyeshot.Model m_viewportLayout;

        #endregion

        #region Ctor
        /// <summary>
        /// Hides the model's progress bar and its cancel button, so loading shows neither.
        /// </summary>
        public DWGBoltWorkUntit(devDept.Eyeshot.Model viewportLayout)
        {
            m_viewportLayout = viewportLayout;
            m_viewportLayout.ProgressBar.Visible = false;
            m_viewportLayout.ProgressBar.CancelButton.Visible = false;
        }
        #endregion

        #region public Properties
        public EDesignCode designCodeID { get; set; }
        public List<BoltElementProperties> BoltElementProperties { get; set; }

        internal Model ViewportLayout
        {
            get { return m_viewportLayout; }
        }
        #endregion

        #region implementations

        protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            // A null or empty list sets _ra to null, which WorkCompleted treats as nothing to
            // show.
            if (BoltElementProperties == null || BoltElementProperties.Count <= 0)
            {
                _ra = null;
                return;
            }

            // A failure while creating a reader is swallowed; readers created before the failure
            // stay in _ra and still run in the loop below.
            try
            {
                _ra = new List<ReadFileAsync>();
                foreach (var p in BoltElementProperties)
                {
                    var ra = NativeEyeshotFactories.ReadAutoDesk.CreateWorkUnit(p.FileName);
                    _ra.Add(ra);
                }
            }
            catch 
            {
            }

            foreach (var r in _ra)
            {
                // The cast requires the factory to return ReadFileAsyncWithDrawings; any other
                // ReadFileAsync would throw InvalidCastException here, outside the try.
                var rr = (ReadFileAsyncWithDrawings)r;
                m_viewportLayout.DoWork(rr);
            }
        }

        protected override void WorkCompleted(devDept.Eyeshot.Environment environment)
        {
            // The clear runs only when there is something to add, so an empty run keeps the
            // previous scene.
            if (_ra == null || _ra.Count <= 0) return;
            environment.Entities.Clear();
            foreach (var r in _ra)
            {
                r.AddToScene(environment);
            }
        }

        /// <summary>
        /// Does nothing when the model has no block of that name. Otherwise every entity of the
        /// block gets the colour and is switched to byEntity, so its own colour is the one drawn.
        /// </summary>
        protected void SetBlockColor(string blockName, Color color, Model viewportLayout)
        {
            if (!viewportLayout.Blocks.Contains(blockName))
                return;
            foreach (var entity in viewportLayout.Blocks[blockName].Entities)
            {
                entity.Color = color;
                entity.ColorMethod = colorMethodType.byEntity;
            }
        }

        #endregion

    }

    /// <summary>
    /// Work unit that loads the rail drawing named by RailElementProperties.FileName from the
    /// folder of the executing assembly.
    /// </summary>
    internal class DWGWorkUnit : WorkUnit
    {
        #region Fields
        private List<ReadFileAsync> _ra;
        private readonly devDept.Eyeshot.Model m_viewportLayout;
        private readonly string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        #endregion

        #region Ctor
        public DWGWorkUnit(devDept.Eyeshot.Model viewportLayout)
        {
            m_viewportLayout = viewportLayout;
            // With a null model the unit does nothing: DoWork and WorkCompleted both return early.
            if (m_viewportLayout is null)
                return;
            m_viewportLayout.ProgressBar.Visible = false;
        }
        #endregion

        #region public Properties
        public EDesignCode designCodeID { get; set; }
        public string profile { get; set; }
        public RailElementProperties RailElementProperties { get; set; }
        public List<BoltElementProperties> BoltElementProperties { get; set; }

        internal Model ViewportLayout
        {
            get { return m_viewportLayout; }
        }
        #endregion

        #region implementations

        protected override void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            _ra = new List<ReadFileAsync>();
            // Loading is skipped only when both properties are null; bolts alone still reach the
            // try below.
            if (RailElementProperties == null && BoltElementProperties == null)
            {
                _ra = null;
                return;
            }
            if (m_viewportLayout is null) return;
            // If RailElementProperties is null, or the reader cannot be created, the exception is
            // swallowed and _ra stays empty, so the loop below does nothing.
            try
            {
                string filename = Path.Combine(directoryName, RailElementProperties.FileName);
                var ra = NativeEyeshotFactories.ReadAutoDesk.CreateWorkUnit(filename);
                _ra.Add(ra);
            }
            catch
            {
            }

            foreach (var r in _ra)
            {
                m_viewportLayout.DoWork(r);
            }
        }

        protected override void WorkCompleted(devDept.Eyeshot.Environment environment)
        {
            // Returns without touching the scene when the model is null or has no render context
            // yet.
            if (_ra == null || RailElementProperties == null) return;

            if (m_viewportLayout is null || m_viewportLayout.renderContext is null)
                return;

            // The clear runs before AddToScene, so only the entities of this run stay visible. Block
            // definitions stay, so the colouring below still finds them.
            environment.Entities.Clear();

            foreach (var r in _ra)
            {
                r.AddToScene(environment);
            }

            // der Name des Block aus der DWG Datei
            SetBlockColor(RailElementProperties.RailBlock,
                Color.SteelBlue,
                environment);
            SetBlockColor(RailElementProperties.AnchorBlock, 
                Color.SteelBlue, 
                environment);
            SetBlockColor(RailElementProperties.AnchorConnectionBlock,
                Color.SteelBlue, 
                environment);
        }
        /// <summary>
        /// Same block lookup as the bolt unit's SetBlockColor, but it reads Blocks from the
        /// Environment passed in.
        /// </summary>
        protected void SetBlockColor(string blockName, Color color, devDept.Eyeshot.Environment viewportLayout)
        {            
            if (!viewportLayout.Blocks.Contains(blockName))            
                return;
            foreach (var entity in viewportLayout.Blocks[blockName].Entities)
            {
                entity.Color = Color.SteelBlue;
                entity.ColorMethod = colorMethodType.byEntity;
            }
        }
        #endregion

    }
}
