/*
 * Builds the cross-section outline of a mounting rail as an Eyeshot LinearPath. The outline is
 * chosen by the rail's profile name. GetProfilName pulls a "dd/dd" key from the name, with an
 * optional "P" or " PS" suffix. The static table maps that key to catalog dimensions and to a
 * picture number, and the picture number, together with the rail type, picks one drawing routine.
 * Each routine traces the right half of the channel as a chain of rounded corners and then mirrors
 * it about x = 0. A name missing from the table falls back to a plain C shape built from the
 * rail's own Bch and Hch. GetChannelLipHeight reads the same table and returns the lip height f.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Factories
{
    internal static class RailSectionLinearPathFactory
    {
        /// <summary>
        /// Photos, number of rail
        /// bch:...,hch:...,tch_b:wall,tch_l:flange,dch:thread,f:ablutation moreover only applies for picture 2
        /// </summary>
        internal class RailGeometry
        {
            /// <summary>
            /// Stores the catalog values unchanged. picture chooses the drawing routine (1 to 4).
            /// bch is the outer width, hch the height, tch_b the wall thickness used by every
            /// routine, dch the slot opening and f the lip height.
            /// </summary>
            public RailGeometry(int picture, double bch, double hch, double tch_b, double tch_l, double dch, double f)
            {
                this.picture = picture;
                this.bch = bch;
                this.hch = hch;
                this.tch_b = tch_b;
                this.tch_l = tch_l;
                this.dch = dch;
                this.f = f;
            }

            public int picture { get; private set; }
            public double bch { get; private set; }
            public double hch { get; private set; }
            public double tch_b { get; private set; }
            public double tch_l { get; private set; }
            public double dch { get; private set; }
            public double f { get; private set; }
        }

        /// <summary>
        /// Only picture 4 uses this type. CreateLinearPath_perProfile_VALDEZO_4 casts to it, so a
        /// picture 4 entry made as a plain RailGeometry would throw InvalidCastException there.
        /// </summary>
        internal class RailGeometry30103020 : RailGeometry
        {
            /// <summary>
            /// dch_2 is the width of the trapezoid's bottom face; picture 4 uses it in addition to
            /// the slot opening dch.
            /// </summary>
            public RailGeometry30103020(int picture, double bch, double hch, double tch_b, double tch_l, double dch, double dch_2, double f) : base(picture, bch, hch, tch_b, tch_l, dch, f)
            {
                this.dch_2 = dch_2;
            }

            public double dch_2 { get; private set; }
        }

        /// <summary>
        /// Key is the profile name as GetProfilName returns it. Every key has the regex's "dd/dd",
        /// "dd/ddP" or "dd/dd PS" form, so a rail name that contains it reaches its entry.
        /// </summary>
        private static readonly Dictionary<string, RailGeometry> geometry;

        private static Regex regEx;
        private static GeometryFactory geometryFactory;

        static RailSectionLinearPathFactory()
        {
            geometry = new Dictionary<string, RailGeometry>();
            // The match is not anchored, so the first "dd/dd" anywhere in the name is taken. For
            // "53/34 PS" the "P" alternative fails at the space and " PS" matches, giving the
            // whole "53/34 PS".
            regEx = new Regex(@"\d\d/\d\d(P| PS)?");
            geometryFactory = new GeometryFactory();
            // first range list
            geometry.Add("28/15", new RailGeometry(3, 28, 15.25, 2.25, 2.25, 12, 2.25));
            geometry.Add("38/17", new RailGeometry(3, 38, 17.5, 3, 3, 18, 3));
            geometry.Add("40/25", new RailGeometry(2, 40, 25, 2.75, 2.75, 18, 5.6));
            geometry.Add("49/30", new RailGeometry(2, 50, 30, 3, 3, 22, 7.39));
            geometry.Add("54/33", new RailGeometry(2, 54, 33, 4.5, 4.5, 22, 7.9));
            geometry.Add("72/49", new RailGeometry(2, 72, 49, 6, 6, 33, 9.9));
            // sec. range list 
            geometry.Add("40/22", new RailGeometry(1, 39.5, 23, 2.6, 2.4, 18, 6));
            geometry.Add("40/22P", new RailGeometry(1, 39.5, 23, 2.6, 2.4, 18, 6));
            geometry.Add("50/30", new RailGeometry(1, 49, 30, 3.2, 2.75, 22.5, 7.85));
            geometry.Add("50/30P", new RailGeometry(1, 49, 30, 3.2, 2.75, 22.5, 7.85));
            geometry.Add("52/34", new RailGeometry(1, 52.5, 33.5, 4.1, 4, 22.5, 10.5));
            geometry.Add("55/42", new RailGeometry(1, 54.5, 42, 5, 5, 26, 12.9));
            geometry.Add("72/48", new RailGeometry(1, 72, 48.5, 4.5, 5, 33, 15.5));
            // Picture 4 entries must be RailGeometry30103020, because the picture 4 routine casts
            // to that type.
            geometry.Add("30/10", new RailGeometry30103020(4, 32.35, 17.5, 1.75, 1.75, 14.4, 11.92, 1.75));
            geometry.Add("30/20", new RailGeometry30103020(4, 34.86, 19, 2.5, 2.5, 14.4, 12.56, 2.5));
            geometry.Add("29/20", new RailGeometry(1, 29, 20, 2.5, 2.5, 14, 5));
            geometry.Add("38/23", new RailGeometry(1, 38, 23, 3.5, 3.0, 18, 5.5));
            geometry.Add("41/27", new RailGeometry(1, 40, 27, 4.2, 4, 18, 7));
            geometry.Add("53/34", new RailGeometry(1, 52.5, 34, 4, 4, 22.5, 7.5));
            geometry.Add("64/44", new RailGeometry(1, 64, 44, 4.5, 5, 26, 10));
            //sec.
            geometry.Add("41/22", new RailGeometry(2, 41.3, 20.7, 2.5, 2.5, 22.3, 7.2));

            // vierte, letze Schiene - target is R51
            geometry.Add("53/34 PS", new RailGeometry(1, 52.5, 34, 4, 4, 22.5, 6));
            geometry.Add("29/20 PS", new RailGeometry(1, 29, 20, 2.5, 2.5, 14, 5));
            geometry.Add("38/23 PS", new RailGeometry(1, 38, 23, 3.5, 3.0, 18, 5.5));
            geometry.Add("41/27 PS", new RailGeometry(1, 40, 27, 4.2, 4, 18, 7));
            geometry.Add("64/44 PS", new RailGeometry(1, 64, 44, 4.5, 5, 26, 10));
        }

        /// <summary>
        /// Returns 0 for a null rail and for a profile that is not in the table; otherwise it
        /// returns the lip height f, for example 5.6 for "40/25".
        /// </summary>
        public static double GetChannelLipHeight(IRail  rail)
        {
            if (rail == null) return 0;
            string railname = GetProfilName(rail);
            if (geometry.ContainsKey(railname))
            {
                return geometry[railname].f;
            }
            return 0;            
        }

        /// <summary>
        /// Returns null for a null rail. A known profile goes to the per-picture routines, which
        /// can also return null. An unknown name gets the fallback outline and never null.
        /// </summary>
        public static LinearPath CreateLinearPath(IRail rail)
        {
            if (rail == null) return null;
            string railname = GetProfilName(rail);
            if (geometry.ContainsKey(railname))
            {               
                return CreateLinearPath_perProfile(rail, railname);
            }
            return CreateLinearPath_Fallback(rail);            
        }

        /// <summary>
        /// HZA drawing exists only for pictures 1 and 2. Pictures 3 and 4 with an HZA or HZADyn
        /// rail fall through to null.
        /// </summary>
        private static LinearPath CreateLinearPath_perProfile(IRail rail, string profilName)
        {
            RailGeometry geom = geometry[profilName];
            ERailType railType = rail.RailType;
            // Any rail type other than VALDEZO, HZA or HZADyn leaves the switch and returns null.
            switch (railType)
            {
                case ERailType.VALDEZO:
                    switch (geom.picture)
                    {
                        case 1:
                            return CreateLinearPath_perProfile_VALDEZO_1(rail, profilName);
                        case 2:
                            return CreateLinearPath_perProfile_VALDEZO_2(rail, profilName);
                        case 3:
                            return CreateLinearPath_perProfile_VALDEZO_3(rail, profilName);
                        case 4:
                            return CreateLinearPath_perProfile_VALDEZO_4(rail, profilName);
                    }
                    break;
                case ERailType.HZA:
                case ERailType.HZADyn:
                    switch (geom.picture)
                    {
                        case 1:
                            return CreateLinearPath_perProfile_HZA_1(rail, profilName);
                        case 2:
                            return CreateLinearPath_perProfile_HZA_2(rail, profilName);
                    }
                    break;
            }
            return null;     
        }

        /// <summary>
        /// not tested! 
        /// tch_l is not implemented, because the rail section (schienenuerblick) in picture 2
        /// will be not match.
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="profilName"></param>
        /// <returns></returns>
        private static LinearPath CreateLinearPath_perProfile_VALDEZO_1(IRail rail, string profilName)
        {
            RailGeometry geom = geometry[profilName];
            List<Point3D> points = new List<Point3D>();
            double bch = geom.bch;
            double hch = geom.hch;
            double _t = geom.tch_b;
            // int radius; the inner corners below divide by 2d so they get 0.5 instead of the
            // integer result 0.
            int _r = 1;//radius
            // bch - dch
            double _d = (bch - geom.dch) / 2;
            // About 0.732 for _r = 1; it lowers the start of the sloped lip by that much.
            double _add = _r * (Math.Sqrt(3) - 1);
            // Consecutive calls share two points, so the point triples walk along the right half
            // one vertex at a time, starting at the bottom-right corner.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(-bch / 2, 0, bch / 2, 0, bch / 2, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, 0, bch / 2, hch, bch / 2 - _d, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, hch, bch / 2 - _d, hch, bch / 2 - _d, hch - geom.f, _r));
            // The lip's underside rises at 30 degrees (slope 1/sqrt(3)) toward the inner wall. For
            // "40/22": (10.75 - 2.6) / sqrt(3), which is about 4.71 mm of rise.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _d, hch, bch / 2 - _d, hch - geom.f - _add, bch / 2 - _t, hch - geom.f - _add + (_d - _t) / Math.Sqrt(3), _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _d, hch - geom.f - _add, bch / 2 - _t, hch - geom.f - _add + (_d - _t) / Math.Sqrt(3), bch / 2 - _t, _t, _r / 2d));
            // The third point only gives the direction along the inner floor at height _t; the
            // floor itself comes from the mirrored half.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _t, hch, bch / 2 - _t, _t, -bch / 2 - _t, _t, _r / 2d));
            // mirroring
            int cnt = points.Count;
            // Appends the points in reverse order with X negated. The outline goes up the right
            // half and back down the left, and the point count doubles.
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }

        /// <summary>
        /// Photo 2 from catalog
        /// tch_l is not implemented, because the rail section (schienenuerblick) in picture of this function does not  
        /// match to the real world sample (schienensteg>flasche).    
        private static LinearPath CreateLinearPath_perProfile_VALDEZO_2(IRail rail, string profilName)
        {
            RailGeometry geom = geometry[profilName];
            List<Point3D> points = new List<Point3D>();
            double bch = geom.bch;
            double hch = geom.hch;
            double _t = geom.tch_b;
            double _r = 2.5;//radius
            double _d = (bch - geom.dch) / 2;
            // Top of the lip's slot edge: x = dch/2, with the lip raised by _t*cos 30 degrees. For
            // "40/25": (9, 19.4 + 2.38), which is about (9, 21.78).
            Vector2 ptTopLeft = new Vector2((float)(geom.dch / 2), (float)(hch - geom.f + _t * Math.Sqrt(0.75F)));
            // Lower inner end of the lip, half a wall thickness beyond the slot edge: (10.375,
            // 19.4) for "40/25".
            Vector2 ptInner = new Vector2((float)(geom.dch / 2 + (0.5 * _t)), (float)(hch - geom.f));
            // Point on the outer wall at a 30 degree climb from ptTopLeft. For "40/25": 21.78 + 11
            // / sqrt(3), which is about 28.13.
            Vector2 ptOuter = new Vector2((float)(bch / 2), (float)(ptTopLeft.Y + 1 / Math.Sqrt(3F) * (bch - geom.dch) / 2));
            // Sqrt(3) - 1   -> Faktor = 0.7
            _r = (ptOuter.Y - ptInner.Y - geom.f) / (Math.Sqrt(3) - 1);
            points.AddRange(geometryFactory.GetRoundedCornerPoints(-bch / 2, 0, bch / 2, 0, bch / 2, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, 0, ptOuter.X, ptOuter.Y, ptTopLeft.X, ptTopLeft.Y, _r));
            // replace kind of DCH with lastpoint from actual function
            points.Add(new Point3D(ptTopLeft.X, ptTopLeft.Y));
            // Inner ablutation 
            points.Add(new Point3D(ptInner.X, ptInner.Y));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(ptInner.X, ptInner.Y, bch / 2 - _t, ptInner.Y + (bch / 2 - _t - ptInner.X) / Math.Sqrt(3), bch / 2 - _t, _t, _r / 2));            
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _t, hch, bch / 2 - _t, _t, -bch / 2 - _t, _t, _r / 2));
            // mirroring
            int cnt = points.Count;
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }

        private static LinearPath CreateLinearPath_perProfile_VALDEZO_3(IRail rail, string profilName)
        {
            RailGeometry geom = geometry[profilName];
            List<Point3D> points = new List<Point3D>();
            double bch = geom.bch;
            double hch = geom.hch;
            double _t = geom.tch_b;
            double _r = 2.5;//radius
            // bch - dch
            double _d = (bch - geom.dch) / 2;
            // Picture 3 has a flat lip: the outer top corner is rounded, the slot edge drops
            // straight down by f, and the lip then runs level to the inner wall.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(-bch / 2, 0, bch / 2, 0, bch / 2, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, 0, bch / 2, hch, bch / 2 - _d, hch, _r));
            // replace kind of DCH with lastpoint from actual function
            points.Add(new Point3D(bch / 2 - _d, hch));
            // For "38/17": _d = (38 - 18) / 2 = 10, so the lip edge runs from (9, 17) down to (9,
            // 14).
            points.Add(new Point3D(bch / 2 - _d, hch - geom.f));
            // Inner corners use half the outer radius, 1.25.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _d, hch - geom.f,bch / 2 - _t, hch - geom.f, bch / 2 - _t, _t, _r / 2));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _t, hch, bch / 2 - _t, _t, -bch / 2 - _t, _t, _r / 2));
            // mirroring
            int cnt = points.Count;
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }

        /// <summary>
        /// this function refers to Photo 4 from catalog.
        /// 30/10, 30/20
        /// another order of tch and radii may be here (not in this function implemented).
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="profilName"></param>
        /// <returns></returns>
        private static LinearPath CreateLinearPath_perProfile_VALDEZO_4(IRail rail, string profilName)
        {
            // Grobprojekt_Schiene_vers_4.dwg
            RailGeometry30103020 geom = (RailGeometry30103020)geometry[profilName];
            List<Point3D> points = new List<Point3D>();            
            double bch = geom.bch;
            // The bottom face uses dch_2; the slot points below use geom.dch, so the two widths
            // differ.
            double dch = geom.dch_2;
            double hch = geom.hch;
            double _t = geom.tch_b;
            // the radii may be different (upper and lower) but the geometry catalog for 30/10, 30/20 has no difference. 
            double _r1 = 0.5;//radius top
            double _r2 = 1.5; //radius bottom
            // The outline is a trapezoid, from (dch_2/2, 0) at the bottom out to (bch/2, hch) at
            // the top. The outer radii are the inner ones plus _t: the bottom gets _r1 + _t and
            // the top gets _r2 + _t.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(-dch / 2, 0, dch / 2, 0, bch / 2, hch, _r1 + _t));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(dch / 2, 0, bch / 2, hch, -bch / 2, hch, _r2 + _t));

            // For "30/10": the lip is a vertical step from (7.2, 17.5) down to (7.2, 15.75).
            points.Add(new Point3D(geom.dch / 2, hch));
            points.Add(new Point3D(geom.dch / 2, hch - _t));
            // Moves the sloped wall inward by sqrt(3)*_t at the top and _t/sqrt(3) at the bottom.
            // For "30/10" the inner corners come out at about (13.14, 15.75) and (4.95, 1.75).
            points.AddRange(geometryFactory.GetRoundedCornerPoints(geom.dch / 2, hch -_t, bch / 2 - Math.Sqrt(3)*_t, hch - _t, dch / 2 - _t / Math.Sqrt(3), _t, _r2));            
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - Math.Sqrt(3) * _t, hch - _t, dch / 2 - _t / Math.Sqrt(3), _t,-dch / 2 + _t / Math.Sqrt(3), _t, _r1));
            // mirroring
            int cnt = points.Count;
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }
    
        /// <summary>
        /// not tested! 
        /// tch_l is not implemented, because the rail section (schienenuerblick) in picture 2
        /// will be not match.
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="profilName"></param>
        /// <returns></returns>
        private static LinearPath CreateLinearPath_perProfile_HZA_1(IRail rail, string profilName)
        {
            RailGeometry geom = geometry[profilName];
            List<Point3D> points = new List<Point3D>();
            double bch = geom.bch;
            double hch = geom.hch;
            double _t = geom.tch_b;
            int _r = 1;//radius
            // bch - dch
            double _d = (bch - geom.dch) / 2;
            // Same walk as picture 1, but the lip has no incline and every corner, inner ones
            // included, uses radius 1.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(-bch / 2, 0, bch / 2, 0, bch / 2, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, 0, bch / 2, hch, bch / 2 - _d, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, hch, bch / 2 - _d, hch, bch / 2 - _d, hch - geom.f, _r));
            // The lip ends in a level line at hch - f that runs to the inner wall.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _d, hch, bch / 2 - _d, hch - geom.f, bch / 2 - _t, hch - geom.f, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _d, hch - geom.f, bch / 2 - _t, hch - geom.f, bch / 2 - _t, _t, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _t, hch, bch / 2 - _t, _t, -bch / 2 - _t, _t, _r));
            // mirroring
            int cnt = points.Count;
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }

        /// <summary>
        /// Photo2 from catalog. 
        /// </summary>
        /// <param name="rail"></param>
        /// <param name="profilName"></param>
        /// <returns></returns>
        private static LinearPath CreateLinearPath_perProfile_HZA_2(IRail rail,string profilName)
        {
            RailGeometry geom = geometry[profilName];
            List<Point3D> points = new List<Point3D>();
            double bch = geom.bch;
            double hch = geom.hch;
            double _t = geom.tch_b;
            double _r = 2.5;//radius
            // bch - dch
            double _d = (bch - geom.dch) / 2;
            points.AddRange(geometryFactory.GetRoundedCornerPoints(-bch / 2, 0, bch / 2, 0, bch / 2, hch, _r));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, 0, bch / 2, hch, bch / 2 - _d, hch, _r));
            // The lip edge turns down at x = dch/2, not at bch/2 - _d as in the other routines.
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2, hch, geom.dch / 2, hch, geom.dch / 2, hch - geom.f, _r));
            // replace kind of DCH with lastpoint from actual function
            points.Add(new Point3D(geom.dch / 2, hch - geom.f));
            // The lip hooks back up inside the channel. For "40/25" it goes from (9, 19.4) to
            // (11.75, 19.4), rises to y = 22.25, then runs out to x = 17.25 and down the inner
            // wall.
            points.Add(new Point3D(geom.dch / 2 + _t, hch - geom.f));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(geom.dch / 2 + _t, hch - geom.f, geom.dch / 2 + _t, hch - _t, bch / 2 - _t, hch - _t, _r / 2));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(geom.dch / 2 + _t, hch - _t, bch / 2 - _t, hch - _t, bch/2-_t,_t, _r / 2));
            points.AddRange(geometryFactory.GetRoundedCornerPoints(bch / 2 - _t, hch, bch / 2 - _t, _t, -bch / 2 - _t, _t, _r / 2));
            // mirroring
            int cnt = points.Count;
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }

        /// <summary>
        /// Globe (standard)
        /// </summary>
        /// <param name="rail"></param>
        /// <returns></returns>
        private static LinearPath CreateLinearPath_Fallback(IRail rail)
        {
            List<Point3D> points = new List<Point3D>();
            double bch = rail.Properties.Bch.Value(Linear.mm);
            double hch = rail.Properties.Hch.Value(Linear.mm);
            int _r = 4;//radius
            // For Bch 40 and Hch 20 the right half is (0,0), (20,0), (20,20), (10,20), (10,16),
            // (16,16), (16,4). The slot is fixed at half the width.
            points.Add(new Point3D(0, 0));
            points.Add(new Point3D(bch / 2, 0));
            points.Add(new Point3D(bch / 2, hch));
            points.Add(new Point3D(bch / 4, hch));
            points.Add(new Point3D(bch / 4, hch - _r));
            points.Add(new Point3D(bch / 2 - _r, hch - _r));
            points.Add(new Point3D(bch / 2 - _r, _r));
            // mirroring
            int cnt = points.Count;
            for (int i = 0; i < cnt; i++)
            {
                int t = cnt - i - 1;
                points.Add(new Point3D(-points[t].X, points[t].Y));
            }
            return new LinearPath(points);
        }

        /// <summary>
        /// 
        /// profile name may ends with "P" or " PS"
        /// ends with " PS" is for the "neuer Kopf" (database)
        /// ends with P is for the "alter Kopf"
        /// the Profil.Name without extension is ONLY in catalog wanted. 
        /// in all other cases the full Profilname should be used.
        /// </summary>
        /// <param name="rail"></param>
        private static string GetProfilName(IRail rail)
        {
            // Examples: a name containing "40/22P" returns "40/22P", and "53/34 PS" returns
            // itself. A name with no "dd/dd" is returned whole, which is usually not a key, so it
            // leads to the fallback outline and a lip height of 0.
            Match match = regEx.Match(rail.Profile.Name);
            // wenn nicht gefunden Seite 37 alte Katalog - "53/34 PS"
            if (!match.Success) return  rail.Profile.Name;
            return match.Value;
        }
    }
}
