/*
 * Holds a UserSettingsHolder whose UseUsbDongle starts false.
 */
namespace MSCPLComms
{
    public class SettingsHolder
    {
        public UserSettingsHolder _UserSettingsHolder = new UserSettingsHolder();
    }

    public class UserSettingsHolder
    {
        public bool UseUsbDongle;
    }
}
