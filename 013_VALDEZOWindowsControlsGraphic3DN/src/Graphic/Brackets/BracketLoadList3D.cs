/*
 * Collects load arrow meshes and their leader labels, so BracketList3D can merge each bracket's
 * loads into one set with Add and empty it with Clear before a rebuild.
 */
namespace VALDEZO.Windows.Controls.Graphic3D.New.Graphic.Brackets {
    using System.Collections.Generic;
    using devDept.Eyeshot.Entities;
    using devDept.Eyeshot.Labels;

    public class BracketLoadList3D {
        private List<Mesh> _arrowMeshList = new List<Mesh>();
        private List<LeaderAndText> _labelList = new List<LeaderAndText>();
        public BracketLoadList3D()
        {

        }
        public List<Mesh> ArrowMeshList => _arrowMeshList;
        public List<LeaderAndText> LabelList => _labelList;
        public void Clear()
        {
            _arrowMeshList.Clear();
            _labelList.Clear();
        }
        /// <summary>
        /// Appends the other instance's arrows and labels in order and leaves that instance
        /// unchanged.
        /// </summary>
        public void Add(BracketLoadList3D list)
        {
            _arrowMeshList.AddRange(list.ArrowMeshList);
            _labelList.AddRange(list.LabelList);
        }
    }
}
