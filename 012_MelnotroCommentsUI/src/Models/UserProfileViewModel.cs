/*
 * Wraps a user profile record for display, resolving a name, an initial and an avatar on demand.
 * The name and initial are each computed once through Lazy fields, and the initial is taken from
 * the name. The avatar is downloaded from a picture URL built from the profile's picture name and
 * either the global or the profile's own identity service, then stored back on the profile record.
 * A failed download sets a flag that turns HasAvatar off and notifies bindings.
 */
using System.Linq;
using System.Net.Http;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System;
using System.Threading.Tasks;

using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.UI.Utilities;
using Melnotro.Controls.Wpf;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Comments.UI.Models
{
    public class UserProfileViewModel : NotifyPropertyChangedBase
    {
        #region Constructors

        public UserProfileViewModel(UserProfileInfo userInfo, IDxpHelper dxpHelper)
        {
            UserInfo = userInfo;
            this.dxpHelper = dxpHelper;
            // Both factories must exist before either is read, because the initial's factory reads
            // userNameFactory.
            userNameFactory = new Lazy<string>(GetUserNameDisplayString);
            firstCharUserNameFactory = new Lazy<char>(GetFirstCharOfUserName);
        }

        #endregion

        #region Public Members
        protected readonly UserProfileInfo UserInfo;

        private readonly IDxpHelper dxpHelper;
        private readonly Lazy<string> userNameFactory;
        private readonly Lazy<char> firstCharUserNameFactory;

        private PropertyLoader<BitmapImage> avatar;
        /// <summary>
        /// Set only by a failed download and never cleared; it makes HasAvatar false and can make
        /// UseDefaultIcon true.
        /// </summary>
        private bool isFailedLoadAvatar;

        public bool IsUser(string userID)
        {
            // An empty ID returns false, so it never matches a profile whose UserID or
            // GlobalUserID is also empty.
            if (string.IsNullOrEmpty(userID))
            {
                return false;
            }

            return string.Equals(userID, UserInfo.UserID, StringComparison.OrdinalIgnoreCase)
                   || string.Equals(userID, UserInfo.GlobalUserID, StringComparison.OrdinalIgnoreCase);
        }

        public ImageSource UserAvatar { get; set; }

        public string UserName => userNameFactory.Value;

        public char FirstCharOfName => firstCharUserNameFactory.Value;

        public string IconBrush => UserInfo.DefaultIconBrush;

        public string EmailAddress => UserInfo?.EmailAddress;

        /// <summary>
        /// Created on first access and reused afterwards, with GetAvatarImageAsync as its loading
        /// function.
        /// </summary>
        public PropertyLoader<BitmapImage> Avatar
            => avatar ?? (avatar = new PropertyLoader<BitmapImage>(GetAvatarImageAsync));

        protected async Task<BitmapImage> GetAvatarImageAsync()
        {
            var src = GetProfilePictureUrl();

            if (string.IsNullOrEmpty(src))
            {
                return null;
            }

            // A bitmap already on the profile record, such as one stored by an earlier download,
            // is returned without a request.
            if (UserInfo.Avatar is BitmapImage bitmap)
            {
                return bitmap;
            }

            try
            {
                using (var handler = new HttpClientHandler())
                using (var httpClient = new HttpClient(handler))
                {
                    handler.Proxy = ClientUtils.GetClienWebProxy(src);
                    var stream = await httpClient.GetStreamAsync(src);

                    var bmp = new BitmapImage();

                    using (var memStream = new System.IO.MemoryStream())
                    {
                        await stream.CopyToAsync(memStream);
                        memStream.Seek(0, System.IO.SeekOrigin.Begin);

                        bmp.BeginInit();
                        // OnLoad reads the whole stream during EndInit, so the memory stream can
                        // be disposed right after the using block.
                        bmp.CacheOption = BitmapCacheOption.OnLoad;
                        bmp.StreamSource = memStream;
                        bmp.EndInit();
                        // A frozen bitmap is read-only and can be used from threads other than the
                        // one that created it.
                        bmp.Freeze();
                    }
                    UserInfo.Avatar = bmp;
                    return bmp;
                }
            }
            catch
            {
                // Any exception from the request, the copy or the decode ends here and yields
                // null.
                isFailedLoadAvatar = true;
                RaisePropertyChanged(nameof(HasAvatar));
                RaisePropertyChanged(HasIconBrush ? nameof(HasAvatar) : nameof(UseDefaultIcon));
                return null;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True only when there is no icon brush and there is either no picture name or a failed
        /// download.
        /// </summary>
        public bool UseDefaultIcon =>
                string.IsNullOrEmpty(UserInfo?.DefaultIconBrush) &&
                (string.IsNullOrEmpty(UserInfo?.ProfilePictureName) || isFailedLoadAvatar);


        public bool HasIconBrush => !string.IsNullOrEmpty(UserInfo?.DefaultIconBrush);

        public bool HasAvatar => !string.IsNullOrEmpty(UserInfo?.ProfilePictureName) && !isFailedLoadAvatar;

        /// <summary>
        /// Falls back to GlobalUserID whenever UserID is empty, even if GlobalUserID is empty too.
        /// </summary>
        public string GetUserID()
        {
            if (!string.IsNullOrEmpty(UserInfo.UserID))
            {
                return UserInfo.UserID;
            }

            return UserInfo.GlobalUserID;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Keeps only the scheme, host and port of the service URL and sets the path to UserPic for
        /// the global service or ids/UserPic otherwise. It then asks for the named picture at 48 by
        /// 48. With no picture name it returns null, and GetAvatarImageAsync then returns null.
        /// </summary>
        private string GetProfilePictureUrl()
        {
            if (string.IsNullOrEmpty(UserInfo?.ProfilePictureName))
            {
                return null;
            }

            var url = new Uri(UserInfo.UseGlobalIDs ? dxpHelper.GetGlobalIDsServiceUrl() : UserInfo.IdsServiceUrl);
            var uriBuilder = new UriBuilder(url.Scheme, url.Host, url.Port)
            {
                Query = $@"picName={UserInfo.ProfilePictureName}&size=px48x48",
                Path = UserInfo.UseGlobalIDs ? "UserPic" : @"ids/UserPic"
            };

            return uriBuilder.ToString();
        }

        private string GetUserNameDisplayString()
            => Utils.GetUserNameDisplayString(UserInfo);

        private char GetFirstCharOfUserName()
        {
            if (!string.IsNullOrEmpty(userNameFactory.Value))
            {
                return char.ToUpper(userNameFactory.Value.FirstOrDefault());
            }
            
            // It looks like what we do not have username for some reason. Assigning ''?' as first char...
            return '?';
        }

        #endregion
    }
}
