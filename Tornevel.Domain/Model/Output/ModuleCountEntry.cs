namespace Tornevel.Domain.Model.Output
{
    using Input;

    public sealed class ModuleCountEntry
    {
        public ModuleCountEntry(ModuleType moduleType, int count)
        {
            this.ModuleType = moduleType;
            this.Count = count;
        }

        public ModuleType ModuleType { get; private set; }

        public int Count { get; private set; }
    }
}
