/*
 * Single shared dirty flag: the private constructor and static instance give one tracker per
 * process, which MarkModified sets after user edits and ResetModified clears.
 */
namespace Tornevel.MassCalculator
{
    public class ModificationTracker
    {
        private static ModificationTracker instance = new ModificationTracker();

        private ModificationTracker()
        {
        }

        public static ModificationTracker Instance
        {
            get { return instance; }
        }

        public bool IsModified
        {
            get;
            private set;
        }

        public void MarkModified()
        {
            IsModified = true;
        }

        public void ResetModified()
        {
            IsModified = false;
        }
    }
}
