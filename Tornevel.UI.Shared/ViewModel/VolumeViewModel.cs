namespace Tornevel.UI.Shared.ViewModel
{
    /// <summary>
    /// The three measures of a volume, as they are edited.
    /// </summary>
    public class VolumeViewModel
    {
        public double Width { get; set; }

        public double Depth { get; set; }

        public double Height { get; set; }
    }
}
