/*
 * Builds the Eyeshot geometry that shows a position's loads in the 3D view: arrow meshes, leader
 * labels, bolt meshes and one linear dimension per point load. Update rebuilds everything from the
 * position. It walks the main rail's point loads, then the paired rail's loads when a rail pair is
 * used, then the simple single or double load when that input type is chosen. Each load is drawn
 * by a characteristic or design load object, and its pieces are gathered into four lists that
 * callers read through the public properties. The constructor runs Update once, then keeps the
 * dimension line colours in step with the colour option.
 */
namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Loads;

using System;
using System.Collections.Generic;
using System.Windows.Media;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using VALDEZO.Contracts;
using VALDEZO.Windows.Controls.Graphic3D.New.Enum;
using VALDEZO.Windows.Controls.Graphic3D.New.Factories;
using VALDEZO.Windows.Controls.Graphic3D.New.Options;
using VALDEZO.Windows.Controls.Graphic3D.New.Options.Handlers;
using VALDEZO.Windows.Controls.Graphic3D.New.ViewModel;
using FentaVan.Extensions;
using SellaVia.Measurement;

public class LoadList3D
{
    /// <summary>
    /// Set first in the constructor, because Update and the colour handler resolve every service
    /// through it.
    /// </summary>
    private readonly IServiceProvider m_serviceProvider;

    /// <summary>
    /// Lip height from the last Update call; the constructor's first Update sets it to 0.
    /// </summary>
    private double _channelLipHeight;

    /// <summary>
    /// Created from the first dimension line colour option; on each change it recolours the current
    /// dimension lines and asks the view model to redraw.
    /// </summary>
    private OptionChangedHandler<LoadList3D, Color>? DimensionLineColorChanger { get; }

    private List<Mesh> _arrowMeshList = new List<Mesh>();
    private List<LeaderAndText> _labelList = new List<LeaderAndText>();
    private List<Mesh> _boltList = new List<Mesh>();
    /// <summary>
    /// Vertical offset, in mm, of the measured load points above the edge top.
    /// </summary>
    private int _maxHeight = 25;
    /// <summary>
    /// The four list properties always return the same list instances; Update clears and refills
    /// them, so a caller holding a list sees the new content after each Update.
    /// </summary>
    public List<Mesh> ArrowMeshList { get { return _arrowMeshList; } }
    public List<LeaderAndText> LabelList { get {  return _labelList; } }
    public List<LinearDim> DimensionLines  { get { return _dimensionLines; } }
    public List<Mesh> BoltList { get { return _boltList; } }
    public BoltElementProperties BoltElementProperties { get; set; }
    /// <summary>
    /// Fixed to mm, so reading the rail length in this unit keeps simple load positions in the same
    /// mm coordinates as the point loads.
    /// </summary>
    private MeasurementUnit<Linear> _linearDrawUnit = Linear.mm;
    /// <summary>
    /// Unit of the dimension texts, refreshed from the measurement service on each Update.
    /// </summary>
    private MeasurementUnit<Linear> _linearDisplayUnit = Linear.mm;
    private List<LinearDim> _dimensionLines = new List<LinearDim>();
    public LoadList3D(IPosition position, IBolt? bolt, IServiceProvider serviceProvider, IRail rail)
    {
        m_serviceProvider = serviceProvider.ThrowIfNull(nameof(serviceProvider));
        // Runs before the colour handler exists, with a lip height of 0 and whatever
        // BoltElementProperties holds at this point.
        Update(position, 0, bolt, rail);
        var options = serviceProvider.GetService<IOptionService>().Options3D;
        // The handler receives this instance as t and the new colour as c, converts c to a drawing
        // colour once and assigns it to every dimension line currently in the list.
        DimensionLineColorChanger = options.DimensionlineColor1Option.CreateOptionChangedHandler<LoadList3D, Color>(this, (t, c) =>
        {
            var dimensionLineColor = c.ToDrawingColor();
            foreach (var l in t.DimensionLines)
            {
                l.Color = dimensionLineColor;
            }
            t.m_serviceProvider.GetService<Graphic3DViewModel>().RequestInvalidate();
        });
    }

    public void Update(IPosition position, double channelLipHeight, IBolt? bolt, IRail rail)
    {
        var measurementService = m_serviceProvider.GetService<IMeasurementService>();
        _linearDisplayUnit = measurementService.MainLinearUnit;
        _channelLipHeight = channelLipHeight;

        // Clearing all four lists first makes Update a full rebuild; without it, repeated calls
        // would stack duplicate geometry.
        _arrowMeshList.Clear();
        _labelList.Clear();
        _dimensionLines.Clear();
        _boltList.Clear();

        // x is the running sum of load spacings s, so each load sits at its distance from the rail
        // start, while startDimPos trails one load behind in rail-centred coordinates. Example
        // with a 1000 mm rail and spacings 200 and 300: loads at x 200 and 500, dimensions from
        // -500 to -300 and from -300 to 0.
        double x = 0;
        double startDimPos = -position.Rail.Length[Linear.mm] / 2;
        int index = -1;
        foreach (var load in position.Loads.Pointloads)
        {
            x += load.s[Linear.mm];
            ++index;
            // Characteristic loads get the characteristic drawing and any other load the design
            // drawing; both expose arrows, labels, a bolt and a bolt head.
            if (load is ICharacteristicLoad)
            {
                var chLoad = new CharacteristicLoad3D((ICharacteristicLoad)load, x, position, index, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                _arrowMeshList.AddRange(chLoad.Arrows);
                _labelList.AddRange(chLoad.Labels);
                // Bolt and bolt head are nullable, so they go through AddBoltList.
                AddBoltList(chLoad.Bolt);
                AddBoltList(chLoad.BoltHead);
            }
            else
            {
                var designLoad = new DesignLoad3D(load, x, position, index, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                _arrowMeshList.AddRange(designLoad.Arrows);
                _labelList.AddRange(designLoad.Labels);
                AddBoltList(designLoad.Bolt);
                AddBoltList(designLoad.BoltHead);
            }
            // Called before startDimPos advances, so the dimension spans from the previous load,
            // or from the rail start, to this one.
            UpdateDimensionLines(position, x, startDimPos, index, false, rail);
            startDimPos += load.s[Linear.mm];
        }

        // The paired rail restarts x, startDimPos and index, and passes true so its loads and
        // dimensions are placed and tagged for the second rail.
        if (position.Geometry.RailPairUsed)
        {
            x = 0;
            startDimPos = -position.Rail.Length[Linear.mm] / 2;
            index = -1;
            foreach (var load in position.Loads.PointloadsRailPair)
            {
                x += load.s[Linear.mm];
                ++index;
                if (load is ICharacteristicLoad)
                {
                    var chLoad = new CharacteristicLoad3D((ICharacteristicLoad)load, x, position, index, true, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(chLoad.Arrows);
                    _labelList.AddRange(chLoad.Labels);
                    AddBoltList(chLoad.Bolt);
                    AddBoltList(chLoad.BoltHead);
                }
                else
                {
                    var designLoad = new DesignLoad3D(load, x, position, index, true, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(designLoad.Arrows);
                    _labelList.AddRange(designLoad.Labels);
                    AddBoltList(designLoad.Bolt);
                    AddBoltList(designLoad.BoltHead);
                }
                UpdateDimensionLines(position, x, startDimPos, index, true, rail);
                startDimPos += load.s[Linear.mm];
            }
        }

        // Simple input adds loads without dimension lines, on top of whatever the point load loops
        // produced.
        if (position.Loads.LoadInputType.Equals(ELoadInputType.Simple))
        {
            if (position.Loads.LoadType.Equals(ELoadType.characteristic))
            {
                var load = position.Loads.SimpleLoad;
                // A single load sits at mid rail; otherwise two loads sit symmetric about mid
                // rail, LoadDistance apart. Example: a 1000 mm rail with a 400 mm distance gives
                // loads at 300 and 700.
                if (position.Loads.SimpleLoad.Type.Equals(ESimpleLoadType.SingleLoad))
                {
                    var chLoad = new CharacteristicLoad3D(load, position.Rail.Length[_linearDrawUnit] / 2, position, 0, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(chLoad.Arrows);
                    _labelList.AddRange(chLoad.Labels);
                    AddBoltList(chLoad.Bolt);
                    AddBoltList(chLoad.BoltHead);
                }
                else
                {
                    var chLoad1 = new CharacteristicLoad3D(load, position.Rail.Length[_linearDrawUnit] / 2 - position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, position, 0, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(chLoad1.Arrows);
                    _labelList.AddRange(chLoad1.Labels);
                    AddBoltList(chLoad1.Bolt);
                    AddBoltList(chLoad1.BoltHead);

                    var chLoad2 = new CharacteristicLoad3D(load, position.Rail.Length[_linearDrawUnit] / 2 + position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, position, 1, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(chLoad2.Arrows);
                    _labelList.AddRange(chLoad2.Labels);
                    AddBoltList(chLoad2.Bolt);
                    AddBoltList(chLoad2.BoltHead);
                }

            }
            else
            {
                var load = position.Loads.SimpleLoad;
                if (position.Loads.SimpleLoad.Type.Equals(ESimpleLoadType.SingleLoad))
                {
                    var designLoad = new DesignLoad3D(load, position.Rail.Length[_linearDrawUnit] / 2, position, 0, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(designLoad.Arrows);
                    _labelList.AddRange(designLoad.Labels);
                    AddBoltList(designLoad.Bolt);
                    AddBoltList(designLoad.BoltHead);
                }
                else
                {
                    var designLoad1 = new DesignLoad3D(load, position.Rail.Length[_linearDrawUnit] / 2 - position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, position, 0, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(designLoad1.Arrows);
                    _labelList.AddRange(designLoad1.Labels);
                    AddBoltList(designLoad1.Bolt);
                    AddBoltList(designLoad1.BoltHead);

                    var designLoad2 = new DesignLoad3D(load, position.Rail.Length[_linearDrawUnit] / 2 + position.Loads.SimpleLoad.LoadDistance[Linear.mm] / 2, position, 2, false, bolt, _channelLipHeight, BoltElementProperties, m_serviceProvider, rail);
                    _arrowMeshList.AddRange(designLoad2.Arrows);
                    _labelList.AddRange(designLoad2.Labels);
                    AddBoltList(designLoad2.Bolt);
                    AddBoltList(designLoad2.BoltHead);
                }
            }
        }

        //Set d3model color
        _arrowMeshList.ForEach(n => n.Color = System.Drawing.Color.Aqua);
        _boltList.ForEach(n => n.Color = System.Drawing.Color.SteelBlue);
        var optionService = m_serviceProvider.GetService<IOptionService>();
        // Colour method byEntity makes each dimension use its own colour, built here from the ARGB
        // parts of the colour option.
        _dimensionLines.ForEach(n =>
        {
            n.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byEntity;
            n.Color = System.Drawing.Color.FromArgb(optionService.Options3D.DimensionlineColor1Option.Value.A,
                optionService.Options3D.DimensionlineColor1Option.Value.R,
                optionService.Options3D.DimensionlineColor1Option.Value.G,
                optionService.Options3D.DimensionlineColor1Option.Value.B);
        });
    }

    /// <summary>
    /// Skips null meshes, since bolt and bolt head may be absent.
    /// </summary>
    private void AddBoltList(Mesh? mesh)
    {
        if (mesh != null)
            _boltList.Add(mesh);
    }
    private void UpdateDimensionLines(IPosition position, double xPos, double startDimPos, int index, bool railPairRail, IRail rail)
    {
        // Shifts xPos from distance along the rail to rail-centred coordinates, the same system as
        // startDimPos.
        xPos -= position.Rail.Length[Linear.mm] / 2;
        var optionService = m_serviceProvider.GetService<IOptionService>();
        double dimensionLineGap = optionService.Options3D.DistanceBetweenDimensionLinesOption.Value;
        double edgeTop = getEdgeTop(position, optionService.Options3D);
        // The measured points lie _maxHeight above the edge top, and the dimension line lies one
        // option gap above it. With a rail pair, both are moved by half the rail pair margin.
        double loadDimYPos = edgeTop + _maxHeight + (position.Geometry.RailPairUsed ? position.Geometry.RailPairMargin[Linear.mm] / 2 : 0);
        double railDimYPos = edgeTop + dimensionLineGap + (position.Geometry.RailPairUsed ? position.Geometry.RailPairMargin[Linear.mm] / 2 : 0);
        double dimensionlineTextGap = 25;
        // With a rail pair, the main rail's dimension line moves another 50 (twice the 25 text
        // gap), so the two rails' lines sit at different heights.
        if (position.Geometry.RailPairUsed && !railPairRail)
        {
            railDimYPos += (2 * dimensionlineTextGap);
        }
        // z places the dimension at slab height.
        double z = Slab3D.getSlabHeight(position, optionService.Options3D, rail);
        var ldim = new devDept.Eyeshot.Entities.LinearDim(devDept.Geometry.Plane.XY, new devDept.Geometry.Point3D(startDimPos, loadDimYPos, z), new devDept.Geometry.Point3D(xPos, loadDimYPos, z),
            new devDept.Geometry.Point3D((startDimPos + xPos) / 2, railDimYPos, z), dimensionlineTextGap);
        // Tag of the form Load-index-railPair, for example Load-2-True for the third load on the
        // paired rail.
        ldim.EntityData = string.Format("{0}-{1}-{2}", EDimensionLines.Load, index, railPairRail);
        // The measured length is xPos minus startDimPos in mm, converted to the display unit and
        // printed with at most two decimals; 200 mm shown in cm reads 20.
        ldim.TextOverride = string.Format("{0:0.##}",
            MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(xPos - startDimPos, Linear.mm)[_linearDisplayUnit]);
        _dimensionLines.Add(ldim);
    }

    private double getEdgeTop(IPosition position, IOptions3D options3D)
    {
        // The standard edge option is converted from base units to mm here.
        double sHeightOption = ((MeasurementUnit)Linear.mm).FromBaseunit(options3D.StandardEdgeYOption.Value);
        double sHeight = position.Geometry.EdgeC12 ? position.Geometry.c12[Linear.mm] : sHeightOption;
        // Returns the larger of c12 (when EdgeC12 is set) and the option value, so the edge top
        // never drops below the option. An option of 50 with c12 80 gives 80; with c12 30 it gives
        // 50.
        return (sHeight > sHeightOption) ? sHeight : sHeightOption;
    }
}
