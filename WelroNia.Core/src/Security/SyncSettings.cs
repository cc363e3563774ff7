/*
 * Holds the sync preference that SecureStorage stores encrypted in sync.settings.
 */
namespace WelroNia.Core.Security
{
	public sealed class SyncSettings
	{
		public bool IsCellSyncAllowed
		{
			get;
			set;
		}
	}
}
