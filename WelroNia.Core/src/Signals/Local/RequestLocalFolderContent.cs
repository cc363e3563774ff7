/*
 * Signal asking for a local folder's listing. The parameterless form sets RelativePath to an empty
 * string rather than null.
 */
using Mobile.Signaling.Base;

namespace WelroNia.Core.Signals.Local
{
	public sealed class RequestLocalFolderContent : BaseSignal
	{
		public RequestLocalFolderContent(string relativePath)
		{
			RelativePath = relativePath;
		}

		public RequestLocalFolderContent()
		{
			RelativePath = string.Empty;
		}

		public string RelativePath
		{
			get;
			private set;
		}
	}
}
