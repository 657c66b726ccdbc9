/*
 * Holds one grid reserve row (module type, module count, calculated load and total mass) as plain
 * settable properties beside a PropertyChanged event for data binding.
 */
using System.ComponentModel;
using Tornevel.Domain.Model.Input;

namespace Tornevel.MassCalculator.ViewModel {
  public class GridReserveViewModel : INotifyPropertyChanged {
    public ModuleType ModuleType { get; set; }
    public int ModulesCount { get; set; }
    public double CalculatedLoad { get; set; }
    public double TotalMass { get; set; }

    #region Implementation of INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged( string name ) {
      // Copying the event to a local first means a handler removed between the null check and the
      // call cannot cause a null invocation.
      PropertyChangedEventHandler handler = PropertyChanged;
      if ( handler != null ) {
        handler( this, new PropertyChangedEventArgs( name ) );
      }
    }
    #endregion
  }
}
