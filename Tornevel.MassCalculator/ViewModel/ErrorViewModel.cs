/*
 * Holds an error message and a suggested solution as two settable strings for display.
 */
namespace Tornevel.MassCalculator.ViewModel
{
    public class ErrorViewModel
    {
        public ErrorViewModel(string message, string solution)
        {
            this.Message = message;
            this.Solution = solution;
        }

        public string Message { get; set; }

        public string Solution { get; set; }
    }
}
