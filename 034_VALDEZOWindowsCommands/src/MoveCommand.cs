/*
 * Steps the workplace forward or backward within an ordered array of workplace names given as the
 * command parameter. The workplace service's change event updates the active name. That name is
 * kept only if it appears in the array last passed to CanExecute, which stores the array as a side
 * effect.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Windows.Input;

namespace VALDEZO.Windows.Commands
{
    internal class MoveCommand : ICommand
    {
        private MoveCommand()
        {
            WorkplaceManager = ApplicationServices.getService<IViewController, SellaVia.Common.IWorkPlace>();
            if (WorkplaceManager != null)
            {
                WorkplaceManager.WorkPlaceChanged += new SellaVia.Common.IWorkPlace.WorkPlaceChangedEventHandler(OnWorkPlaceChanged);
            }
        }

        public MoveCommand(bool forward)
            : this()
        {
            MoveForward = forward;
        }

        private bool MoveForward { get; set; }

        private SellaVia.Common.IWorkPlace WorkplaceManager { get; set; }

        private string[] Range { get; set; }

        private string Active { get; set; }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return CanExecute(parameter as string[]);
        }

        public void Execute(object parameter)
        {
            Execute(parameter as string[]);
        }

        public bool CanExecute(string[] parameter)
        {
            if (parameter == null)
                return false;

            Range = parameter;

            int activeIndex = getIndexOfWorkPlace(Active);

            if (activeIndex == -1) return false;

            // Example: with range {A, B, C} and C active, the index is 2. Forward fails because 3
            // is not below 3; backward succeeds because 2 is above 0.
            if (MoveForward && activeIndex + 1 < Range.Length)
                return true;

            if (!MoveForward && activeIndex > 0)
                return true;

            return false;
        }

        public void Execute(string[] parameter)
        {
            // Re-checking here also stores the given range, so the index below is looked up in
            // this parameter.
            if (!CanExecute(parameter))
                return;

            if (MoveForward)
            {
                WorkplaceManager.WorkPlace = Range[getIndexOfWorkPlace(Active) + 1];
            }
            else
            {
                WorkplaceManager.WorkPlace = Range[getIndexOfWorkPlace(Active) - 1];
            }
        }

        private int getIndexOfWorkPlace(string workPlace)
        {
            // Names are compared with string.Equals, which is ordinal and case-sensitive. A
            // duplicate name resolves to its first index, and a null range gives -1.
            if (Range != null)
            {
                for (int i = 0; i < Range.Length; i++)
                    if (string.Equals(Range[i], workPlace))
                        return i;
            }

            return -1;
        }

        private void OnWorkPlaceChanged(object sender, EventArgs e)
        {
            // Before any range has been passed in, or for a name outside it, Active keeps its
            // previous value and no CanExecuteChanged is raised.
            if (getIndexOfWorkPlace(WorkplaceManager.WorkPlace) != -1)
            {
                Active = WorkplaceManager.WorkPlace;

                if (CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
