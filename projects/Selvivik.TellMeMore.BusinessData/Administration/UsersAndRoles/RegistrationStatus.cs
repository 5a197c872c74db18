namespace Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles
{
    public enum RegistrationStatus
    {
        ToDo, Done, Later, Never,
        // the states BoUserAccount.RegistrationRequestedForUser reads
        RegistrationStatusAsked,
        RegistrationStatusMainAccount,
        RegistrationStatusShared,
        RegistrationStatusUserUpdated,
        // the names the pages store: "register later" asks again at the next log-on, a registration or a refusal
        // is the user's own answer
        Local = RegistrationStatusAsked,
        Registered = RegistrationStatusUserUpdated,
        Registred = RegistrationStatusUserUpdated,
        Rejected = RegistrationStatusUserUpdated,
    }
}
