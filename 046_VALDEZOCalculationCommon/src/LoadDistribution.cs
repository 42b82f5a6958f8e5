/*
 * Spreads point loads on a rail over its anchors along a triangular influence line and accumulates
 * one reaction per anchor. An Init overload must run first: it stores rail length, anchor count
 * and Iy in mm units, builds the anchor positions, derives the mean anchor spacing and from it the
 * half-width li, and resets the reactions to zero. Calculation then adds each load's shares, so
 * AnchorReaction holds the sum of all loads applied since the last reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    public class LoadDistribution
    {
        double anchorDistance;
        int anchorCount;
        double railLength;
        List<double> anchorPosition = new List<double>();
        List<double> anchorReaction = new List<double>();
        double iy;
        /// <summary>
        /// Half-width of the influence triangle in mm; it limits which anchors take a share of each
        /// load.
        /// </summary>
        double li;
        bool isSeismic;

        /// <summary>
        /// true --> all loads act without spread of wing loads
        /// </summary>
        /// <param name="isSeismic"></param>
        public LoadDistribution(bool isSeismic = false)
        {
            this.isSeismic = isSeismic;
        }

        public double Li { get { return li; } }
        public List<double> AnchorReaction { get { return anchorReaction; } }

        public List<double> AnchorPosition { get { return anchorPosition; } }
        public void Init(IRail rail)
        {
            this.railLength = rail.Properties.Length.Value(Linear.mm);
            this.anchorCount = rail.Anchors.Count;
            this.iy = rail.Properties.Iy.Value(Inertia.mm4);

            this.anchorPosition.Clear();
            this.anchorReaction.Clear();

            //Ankerabstand wird gleichmäßig auf die Schiene verteilt
            this.anchorDistance = (railLength - rail.Anchors[0].x.Value(Linear.mm) - (railLength - rail.Anchors[anchorCount - 1].x.Value(Linear.mm))) / (anchorCount - 1);
            for (int i = 0; i < anchorCount; i++)
            {
                this.anchorPosition.Add(rail.Anchors[i].x.Value(Linear.mm));
            }

            //Wenn Erdbeben Lk gleich Ankerabstand
            if (this.isSeismic) { this.li = anchorDistance; }
            else { this.li = Math.Max(13 * Math.Pow(iy, 0.05) * Math.Sqrt(this.anchorDistance), this.anchorDistance); }

            CreateNewAnchorReactionList();
        }

        public void Init(double Iy, double railLength, int anchorCount, double edgeDistance)
        {
            Init(Iy, railLength, anchorCount, edgeDistance, edgeDistance);
        }

        public void Init(double Iy, double railLength, int anchorCount, double edgeDistanceLeft, double edgeDistanceRight)
        {
            this.railLength = railLength;
            this.anchorCount = anchorCount;
            this.iy = Iy;

            this.anchorPosition.Clear();
            this.anchorReaction.Clear();

            //Ankerabstand wird gleichmäßig auf die Schiene verteilt
            this.anchorDistance = (railLength - edgeDistanceLeft - edgeDistanceRight) / (anchorCount - 1);
            double tmpDistance = edgeDistanceLeft;
            for (int i = 0; i < anchorCount; i++)
            {
                this.anchorPosition.Add(tmpDistance);
                tmpDistance += this.anchorDistance;
            }

            //Wenn Erdbeben Lk gleich Ankerabstand
            if (this.isSeismic) { this.li = anchorDistance; }
            else { this.li = Math.Max(13 * Math.Pow(iy, 0.05) * Math.Sqrt(this.anchorDistance), this.anchorDistance); }

            CreateNewAnchorReactionList();
        }

        public void CreateNewAnchorReactionList()
        {
            // Replaces the list instead of zeroing it, so a list obtained earlier through
            // AnchorReaction keeps its old values and misses later loads.
            this.anchorReaction = new List<double>();
            for (int i = 0; i < anchorCount; i++)
            {
                this.anchorReaction.Add(0);
            }
        }

        public void Calculation(double load, double loadPosition)
        {
            Calculation(load, loadPosition, false);
        }

        public void Calculation(double load, double loadPosition, bool createNewReactionList)
        {
            double startWingLoad = loadPosition - this.li;
            double endWingLoad = loadPosition + this.li;
            int startIndex = -1, endIndex = -1;

            // The reset comes before the range check, so a load off the rail still clears earlier
            // results when a reset is requested.
            if (createNewReactionList)
            {
                CreateNewAnchorReactionList();
            }

            //Prüfung, ob Einzellast innerhalb der Schiene liegt
            if (loadPosition < 0 || loadPosition > railLength)
            {
                return;
            }

            //Ermittle die wirkenden Anker (inclusive Randanker) die im Bereich endliegen
            for (int i = 0; i < anchorPosition.Count; i++)
            {
                // The range starts at the first anchor strictly past loadPosition - li and ends
                // just before the first anchor strictly past loadPosition + li, or at the last
                // anchor. Anchors exactly on either bound would get influence 0.
                if (anchorPosition[i] > startWingLoad)
                {
                    startIndex = i;
                    break;
                }
            }
            //Keine Anker gefunden
            if (startIndex < 0)
            {
                return;
            }
            //Iteration wird gestoppt, wenn erster Anker außerhalb des Einflussbereiches gefunden wurde.
            for (int i = startIndex + 1; i < anchorPosition.Count; i++)
            {
                if (anchorPosition[i] > endWingLoad)
                {
                    endIndex = i - 1;
                    break;
                }
            }
            //Letzter Anker liegt innerhalb 
            if (endIndex < 0)
            {
                endIndex = anchorPosition.Count - 1;
            }

            double[] influenceLine = new double[endIndex - startIndex + 1];
            double tmpInfluence = 0;

            //Ermittle Einflußlinie und den Nenner
            int index = 0;
            // Triangle peaking at 1 over the load: anchors on the left get (a - (p - li)) / li,
            // anchors on the right get 1 - (a - p) / li.
            for (int i = startIndex; i <= endIndex; i++)
            {
                double tmpDistance = anchorPosition[i] - (loadPosition - li);
                if (anchorPosition[i] <= loadPosition)
                {
                    influenceLine[index] = tmpDistance / li;
                }
                else
                {
                    influenceLine[index] = 2 - (tmpDistance / li);
                }
                tmpInfluence += influenceLine[index];
                index += 1;
            }
            // Dividing by the sum makes the shares add up to the full load. Example: li 400, load
            // 10 at 500, anchors 100 to 900 as above: range 300 to 900, influences 0.5, 1, 0.5, 0,
            // sum 2, so the reactions grow by 2.5, 5, 2.5 and 0.
            double denominator = 1 / tmpInfluence;

            index = 0;
            for (int i = startIndex; i <= endIndex; i++)
            {
                anchorReaction[i] += denominator * influenceLine[index] * load;
                index += 1;
            }
        }
    }
}
