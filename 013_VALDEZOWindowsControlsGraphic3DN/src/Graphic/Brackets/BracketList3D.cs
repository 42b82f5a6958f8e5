/*
 * Builds the 3D scene entities for a position's brackets: bracket, flag and bolt meshes, axis
 * lines, dimension lines and load arrows with labels. Update empties the shared lists, then walks
 * the bracket properties in order. It places each bracket at the running sum of distances and
 * merges what each per-bracket builder produces. The constructor runs Update first, then hooks a
 * handler that recolors the current dimension lines whenever the dimension line color option
 * changes.
 */
namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Brackets {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using devDept.Eyeshot;
    using SellaVia.Measurement;
    using VALDEZO.Contracts;
    using devDept.Eyeshot.Entities;
    using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
    using SellaVia.Common;
    using FentaVan.Extensions;
    using System.Drawing;
    using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
    using VALDEZO.Windows.Controls.Graphic3D.New.Options;
    using VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers;

    public class BracketList3D {

        private readonly IServiceProvider m_serviceProvider;

        public BracketList3D(IPosition position, IBolt bolt, double channelLipHeight, BoltElementProperties boltProps, IServiceProvider serviceProvider, IRail rail)
        {
            m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
            // Update fills the lists before the color handler exists; the handler reads
            // DimensionLines only when a change arrives, so it also covers lines built by later
            // Updates.
            Update(position, bolt, channelLipHeight, boltProps, rail);

            var options = serviceProvider.GetService<IOptionService>().Options3D;
            // Applies the new color to every dimension line held at that moment, then asks the
            // view model to invalidate so the change is drawn.
            DimensionLineColorChanger = options.DimensionlineColor1Option.CreateOptionChangedHandler(this, (t, c) => {
                var color = c.ToDrawingColor();
                foreach (var item in t.DimensionLines)
                    item.Color = color;

                t.m_serviceProvider.GetService<Graphic3DViewModel>().RequestInvalidate();
            });
        }

        #region List Of Elements
        /// <summary>
        /// These properties return the same list instances that Update clears and refills in place,
        /// so a caller holding one sees its contents replaced after each Update.
        /// </summary>
        public List<LinearDim> DimensionLines => _dimensionLines;
        public List<Mesh> BracketList => _bracketList;
        public List<Mesh> FlagList => _flagList;
        public List<Mesh> BoltList => _boltList;
        public BracketLoadList3D BracketLoadList => _bracketLoadList;
        public List<Line> AxesLines => _axesLines;

        #endregion

        #region Currently Not Supporting BracketList3D Unit Changing
        private List<Mesh> _bracketList = new List<Mesh>();
        private MeasurementUnit<Linear> _linearUnit = Linear.mm;
        private List<LinearDim> _dimensionLines = new List<LinearDim>();
        private List<Mesh> _flagList = new List<Mesh>();
        private List<Mesh> _boltList = new List<Mesh>();
        private BracketLoadList3D _bracketLoadList = new BracketLoadList3D();
        private List<Line> _axesLines = new List<Line>();
        #endregion

        private OptionChangedHandler<BracketList3D, System.Windows.Media.Color> DimensionLineColorChanger { get; }

        private List<BracketElementProperties> GetBracketElementsProperties()
        {
            // Brackets are read from the view controller's current model cast to IPosition, not
            // from the position argument passed to Update.
            return BracketFactory.CreateBracketProperties((m_serviceProvider.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition).Brackets.ToList());
        }

        public void Update(IPosition position, IBolt bolt, double channelLipHeight, BoltElementProperties boltProps, IRail rail)
        {

            #region Clear All Generated Position
            // Emptying all six collections first makes each Update a full rebuild instead of
            // appending duplicates.
            _bracketList.Clear();
            _flagList.Clear();
            _dimensionLines.Clear();
            _boltList.Clear();
            _bracketLoadList.Clear();
            _axesLines.Clear();
            #endregion

            #region Position Properties

            List<BracketElementProperties> brackets = GetBracketElementsProperties();

            if (brackets != null)
            {
                // Accumulates the distance of each bracket along the rail
                double distance = 0;
                // n starts at -1 so the first bracket gets index 0. Both n and distance advance
                // for every bracket, even types neither branch handles; those add no geometry but
                // still shift later brackets.
                int n = -1;
                foreach (BracketElementProperties item in brackets)
                {
                    IBracket bracket = item.Bracket;
                    // Each distance is relative to the previous bracket and read in millimetres:
                    // steps of 500 and 300 place the first two brackets at 500 and 800.
                    distance += bracket.Distance[Linear.mm];
                    n += 1;

                    // The three TOS variants share one builder, which contributes no flag meshes.
                    if (bracket.Type.Equals(EFixture.TOS_Top) || bracket.Type.Equals(EFixture.TOS_Bottom) || bracket.Type.Equals(EFixture.TOS))
                    {
                        BracketTOS3D bracketTOS = new BracketTOS3D(distance,position, bracket, bolt, channelLipHeight, boltProps, n, m_serviceProvider, rail);
                        _bracketList.Add(bracketTOS.Bracket);
                        _boltList.AddRange(bracketTOS.BoltList);
                        _axesLines.AddRange(bracketTOS.AxesLines);
                        _bracketLoadList.Add(bracketTOS.BracketLoadList);
                        _dimensionLines.AddRange(bracketTOS.DimensionLines);
                    }
                    // In this loop, only FOS brackets add flag meshes.
                    if (bracket.Type.Equals(EFixture.FOS))
                    {
                        BracketFOS3D bracketFOS = new BracketFOS3D(distance,position, bracket, bolt, channelLipHeight, boltProps, n, m_serviceProvider, rail);
                        _bracketList.Add(bracketFOS.Bracket);
                        _flagList.AddRange(bracketFOS.FlagList);
                        _boltList.AddRange(bracketFOS.BoltList);
                        _axesLines.AddRange(bracketFOS.AxesLines);
                        _bracketLoadList.Add(bracketFOS.BracketLoadList);
                        _dimensionLines.AddRange(bracketFOS.DimensionLines);
                    }
                }
            }
            #endregion
        }
    }
}
