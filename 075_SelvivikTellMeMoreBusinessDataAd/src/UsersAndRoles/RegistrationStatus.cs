namespace Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles
{
    public enum RegistrationStatus
    {
        ToDo, Done, Later, Never,
        Local,
        Registered,
        RegistrationStatusAsked,
        RegistrationStatusMainAccount,
        RegistrationStatusShared,
        RegistrationStatusUserUpdated,
        Registred,
        Rejected,
    }
}
