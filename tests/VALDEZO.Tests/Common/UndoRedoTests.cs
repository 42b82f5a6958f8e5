using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using SellaVia.Common;
using SellaVia.UndoRedo;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// The view controller's undo history: a model change is recorded between PropertyChanging and
    /// PropertyChanged, undone and redone as a serialized copy, and availability is announced.
    /// </summary>
    public class UndoRedoTests
    {
        /// <summary>
        /// The program enables BinaryFormatter in its runtime configuration; the test host does it here.
        /// </summary>
        static UndoRedoTests()
        {
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
        }

        [Serializable]
        private class PositionModel : IModel
        {
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public string Name { get; set; }

            public PositionModel() { }

            // A model writes its own state, as the program's positions do.
            private PositionModel(SerializationInfo info, StreamingContext context)
            {
                Name = info.GetString("Name");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("Name", Name);
            }
        }

        [Fact]
        public void ModelChange_IsUndoneAndRedone_AndAvailabilityIsAnnounced()
        {
            var provider = new UndoRedoProviderBase<byte[]>(25);
            var observer = new UndoRedoSerializationObserver<IModel>(provider);
            int canUndoChanges = 0, canRedoChanges = 0;
            ((INotifyCanUndoRedoChanged)provider).CanUndoChanged += (s, e) => canUndoChanges++;
            ((INotifyCanUndoRedoChanged)provider).CanRedoChanged += (s, e) => canRedoChanges++;

            IModel model = new PositionModel { Name = "P1" };
            observer.Object = model;
            observer.OnNext("Name");
            ((PositionModel)model).Name = "P2";
            observer.OnCompleted("Name");

            Assert.True(provider.CanUndo());
            Assert.Equal(1, canUndoChanges);

            model = observer.Undo(model);
            Assert.Equal("P1", ((PositionModel)model).Name);
            Assert.Equal(2, canUndoChanges);
            Assert.Equal(1, canRedoChanges);

            model = observer.Redo(model);
            Assert.Equal("P2", ((PositionModel)model).Name);
        }
    }
}
