/*
 * Edits a facility's conditions. Push copies a FacilityConditions into fields, and Pull builds a
 * new FacilityConditions from them, so edits reach the model only through Pull. It derives from
 * ViewModelBase rather than DomainViewModel, so its setters raise property-changed notifications
 * but send no ModelChangedMessage. Changing the fire-fighting agent instead broadcasts a
 * ResetModuleTypeMessage.
 */
using Tornevel.Domain.Model.Input;
using Tornevel.MassCalculator.Messages;
using Tornevel.UI.Shared.ViewModel;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Tornevel.MassCalculator.ViewModel
{
    public class FacilityConditionsViewModel : ViewModelBase, IDataModifier<FacilityConditions>
    {
        private double k3;
        private double userDefinedCoefficient;
        private double pipeWasteMassKilos;
        private FireFightingAgent fireFightingAgent;

        public FacilityConditionsViewModel(FacilityConditions facilityConditions)
        {
            Push(facilityConditions);
            // These two assignments run after Push and replace the values it read. A new instance
            // therefore starts with a coefficient of -1 and zero pipe waste mass, whatever the
            // input held.
            userDefinedCoefficient = -1;
            pipeWasteMassKilos = 0;
        }

        public double K3
        {
            get
            {
                return k3;
            }
            set
            {
                Set(() => K3, ref k3, value);
            }
        }

        public FireFightingAgent FireFightingAgent
        {
            get
            {
                return fireFightingAgent;
            }
            set
            {
                // Set reports whether the value differed, so reselecting the same agent sends no
                // reset message.
                bool changed = Set(() => FireFightingAgent, ref fireFightingAgent, value);
                if (changed)
                {
                    Messenger.Default.Send<ResetModuleTypeMessage>(new ResetModuleTypeMessage());
                }
            }
        }

        public double UserDefinedCoefficient
        {
            get
            {
                return userDefinedCoefficient;
            }
            set
            {
                Set(() => UserDefinedCoefficient, ref userDefinedCoefficient, value);
            }
        }

        public double PipeWasteMassKilos
        {
            get
            {
                return pipeWasteMassKilos;
            }
            set
            {
                Set(() => PipeWasteMassKilos, ref pipeWasteMassKilos, value);
            }
        }

        public void Push(FacilityConditions objectToModify)
        {
            // Fields are written directly, bypassing Set, so Push raises no property-changed
            // notifications.
            k3 = objectToModify.K3;
            fireFightingAgent = objectToModify.FireFightingAgent;
            pipeWasteMassKilos = objectToModify.GlobalPipeWasteMassKilos;
            userDefinedCoefficient = (double)objectToModify.GlobalUserDefinedCoefficient;
        }

        public FacilityConditions Pull()
        {
            return new FacilityConditions()
            {
                K3 = K3,
                FireFightingAgent = fireFightingAgent,
                GlobalPipeWasteMassKilos = pipeWasteMassKilos,
                GlobalUserDefinedCoefficient = userDefinedCoefficient
            };
        }
    }
}
