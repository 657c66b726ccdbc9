/*
 * A messenger message with a null payload. FacilityController marks the facility modified when it
 * receives one.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Tornevel.MassCalculator.Messages
{
    public class ModelChangedMessage : GenericMessage<object>
    {
        public ModelChangedMessage() : base(null) { }
    }
}
