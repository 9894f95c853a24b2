/*
 * Holds the destination server and its login as an immutable value, converted to and from
 * ServerInfoStoreData field by field. Equals compares every field, including the stored password
 * text. EqualsDisregardingPasswordEncryptionRandomness instead decrypts encrypted passwords before
 * comparing them, so two encryptions of the same password still match.
 */
namespace ComponentSync.Core.Configuration
{
	public class ServerInfo
	{
		public static ServerInfo FromStoreData(ServerInfoStoreData serverInfoStoreData)
		{
			return new ServerInfo(serverInfoStoreData.Address, serverInfoStoreData.Name,
				serverInfoStoreData.Description,
				serverInfoStoreData.IsCloud, serverInfoStoreData.UserName, serverInfoStoreData.Password,
				serverInfoStoreData.IsPasswordEncrypted);
		}

		public ServerInfo(string address, string name, string description, bool isCloud, string userName,
			string password, bool isPasswordEncrypted)
		{
			Address = address;
			Name = name;
			Description = description;
			IsCloud = isCloud;
			UserName = userName;
			Password = password;
			IsPasswordEncrypted = isPasswordEncrypted;
		}

		public string Address { get; }

		public string Name { get; }

		public string Description { get; }

		public bool IsCloud { get; }

		public string UserName { get; }

		public string Password { get; }

		public bool IsPasswordEncrypted { get; }

		public ServerInfoStoreData ToStoreData()
		{
			return new ServerInfoStoreData
			{
				Address = Address,
				Name = Name,
				Description = Description,
				IsCloud = IsCloud,
				UserName = UserName,
				Password = Password,
				IsPasswordEncrypted = IsPasswordEncrypted
			};
		}

		public override bool Equals(object obj)
		{
			return obj is ServerInfo info && Equals(info);
		}

		/// <summary>
		/// Combines the same seven fields that Equals uses, unchecked so overflow wraps around.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = (Address != null ? Address.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ IsCloud.GetHashCode();
				hashCode = (hashCode * 397) ^ (UserName != null ? UserName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Password != null ? Password.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ IsPasswordEncrypted.GetHashCode();
				return hashCode;
			}
		}

		public override string ToString()
		{
			// An empty name or address shows as "-", for example "Main (-)".
			return $"{(!string.IsNullOrEmpty(Name) ? Name : "-")} ({(!string.IsNullOrEmpty(Address) ? Address : "-")})";
		}

		/// <summary>
		/// Null returns false. Differing encryption flags return false even when the plain
		/// passwords would match. The other fields must be equal, and the passwords are then
		/// compared either directly or after PasswordUtility.Decrypt on both.
		/// </summary>
		public bool EqualsDisregardingPasswordEncryptionRandomness(ServerInfo otherServerInfo)
		{
			if (otherServerInfo == null)
				return false;

			if (IsPasswordEncrypted != otherServerInfo.IsPasswordEncrypted)
				return false;

			if (!(Address == otherServerInfo.Address && Name == otherServerInfo.Name &&
			      Description == otherServerInfo.Description && IsCloud == otherServerInfo.IsCloud &&
			      UserName == otherServerInfo.UserName))
			{
				return false;
			}

			return !IsPasswordEncrypted
				? Password == otherServerInfo.Password
				: PasswordUtility.Decrypt(Password) == PasswordUtility.Decrypt(otherServerInfo.Password);
		}

		protected bool Equals(ServerInfo other)
		{
			return Address == other.Address && Name == other.Name && Description == other.Description &&
			       IsCloud == other.IsCloud && UserName == other.UserName && Password == other.Password &&
			       IsPasswordEncrypted == other.IsPasswordEncrypted;
		}
	}
}
