using System;

namespace WelroNia.WebDAV.Models
{
	/// <summary>
	/// A photo of the device's camera folder; two photos are equal when path and time are.
	/// </summary>
	public class Photo
	{
		public string Name { get; set; }

		public DateTime CreationTime { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as Photo;
			return other != null && string.Equals(Name, other.Name) && CreationTime == other.CreationTime;
		}

		public override int GetHashCode()
		{
			return (Name ?? string.Empty).GetHashCode() ^ CreationTime.GetHashCode();
		}
	}
}
