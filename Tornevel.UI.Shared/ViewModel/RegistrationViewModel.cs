using Tornevel.Domain.Registration;

namespace Tornevel.UI.Shared.ViewModel
{
    /// <summary>
    /// The request form edits this user information, which then goes to the request file.
    /// </summary>
    public class RegistrationViewModel
    {
        public RegistrationViewModel(UserInformation user)
        {
            User = user;
        }

        public UserInformation User { get; private set; }
    }
}
