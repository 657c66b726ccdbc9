/*
 * A messenger message whose type alone is the signal; its payload is always null.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Tornevel.MassCalculator.Messages
{
    public class ResetModuleTypeMessage : GenericMessage<object>
    {
        public ResetModuleTypeMessage() : base(null) { }
    }
}
