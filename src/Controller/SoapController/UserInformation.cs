namespace SELLELOR.Controller.SoapController
{
    /// <summary>
    /// The rights of the user logged in to the device. The files name the restricted level in
    /// several spellings; each is an alias of RESTRICT.
    /// </summary>
    public enum AccessLevel
    {
        // An administrator: may add, change and delete any workflow.
        ADMIN,
        // A plain user: may not add workflows, and changes or deletes only the ones it owns.
        RESTRICT,
        GUESTUSER = RESTRICT,
        ADMIN1 = RESTRICT,
        User = RESTRICT
    }

    /// <summary>
    /// Which user authentication the device runs. The files name its states in several
    /// spellings; each state is declared once and the others are aliases of it.
    /// </summary>
    public enum AuthenticationStatus
    {
        OFF,
        // Users are checked against the device's own accounts.
        LOCAL,
        // Users are checked against a network server.
        NETWORK,
        Off = OFF,
        NO_AUTHENTICATED_HP = OFF,
        On = LOCAL,
        AUTHENTICATED_HP_LDAP = LOCAL,
        AUTHENTICATED_HP_MFPAUTH_NETWORK = NETWORK
    }

    /// <summary>
    /// What the device tells of the user logged in (or of anyone, while authentication is off).
    /// </summary>
    public class UserInformation
    {
        public AccessLevel accessLevel;
    }
}
