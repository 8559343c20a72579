// Stand-in for the framework the program was written against: the video permissions sent with
// an upload.
using System.Collections.Generic;

namespace DVDVideoSoft.Utils.UploadTypes.YouTubePermissions
{
    public interface IVideoPermission
    {
        string Name { get; }
        string Value { get; set; }
        bool IsNameEqual(string name);
        bool IsValueEqual(string value);
    }

    public abstract class VideoPermission : IVideoPermission
    {
        protected VideoPermission(string name, string value) { Name = name; Value = value; }

        public string Name { get; private set; }
        public string Value { get; set; }
        public bool IsNameEqual(string name) { return Name == name; }
        public bool IsValueEqual(string value) { return Value == value; }
    }

    public class VideoCanBeListed : VideoPermission
    {
        public const string PermissionName = "list", PermissionAllowed = "allowed", PermissionUnlisted = "unlisted", PermissionDenied = "denied";
        public VideoCanBeListed() : base(PermissionName, PermissionAllowed) { }
    }

    public class UsersCanAddComments : VideoPermission
    {
        public const string PermissionName = "comment", PermissionAllowed = "allowed", PermissionModerated = "moderated", PermissionDenied = "denied";
        public UsersCanAddComments() : base(PermissionName, PermissionAllowed) { }
    }

    public class UsersCanRateVideoComments : VideoPermission
    {
        public const string PermissionName = "commentVote", PermissionAllowed = "allowed", PermissionDenied = "denied";
        public UsersCanRateVideoComments() : base(PermissionName, PermissionAllowed) { }
    }

    public class UsersCanRateVideo : VideoPermission
    {
        public UsersCanRateVideo() : base("rate", "allowed") { }
    }

    public class UsersCanAddVideoResponses : VideoPermission
    {
        public UsersCanAddVideoResponses() : base("videoRespond", "allowed") { }
    }

    public class UsersCanEmbedVideo : VideoPermission
    {
        public UsersCanEmbedVideo() : base("embed", "allowed") { }
    }

    public class ShowVideoOnNonWebPlatforms : VideoPermission
    {
        public ShowVideoOnNonWebPlatforms() : base("syndicate", "allowed") { }
    }

    public static class VideoPermissionsHelper
    {
        /// <summary>Replaces the permission of the same name, or adds it.</summary>
        public static void UpdatePermissions(List<IVideoPermission> permissions, IVideoPermission permission)
        {
            permissions.RemoveAll(p => p.IsNameEqual(permission.Name));
            permissions.Add(permission);
        }
    }
}
