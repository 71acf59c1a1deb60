// Stand-in for Dropbox.Api (Dropbox .NET SDK v2): DropboxClient and its Files/Users routes as DropboxManager calls them.
// Compile-level for now: no store is behind it yet, so every call reports that Dropbox can't be reached.
using System;
using System.IO;
using System.Threading.Tasks;
using Dropbox.Api.Files;
using Dropbox.Api.Users;

namespace Dropbox.Api
{
    public class DropboxClient : IDisposable
    {
        public DropboxClient(string oauth2AccessToken)
        {
            Files = new FilesUserRoutes();
            Users = new UsersUserRoutes();
        }

        public DropboxClient(string oauth2RefreshToken, string appKey) : this(oauth2RefreshToken)
        {
        }

        public FilesUserRoutes Files { get; }

        public UsersUserRoutes Users { get; }

        public void Dispose()
        {
        }
    }

    public class DropboxException : Exception
    {
        public DropboxException(string message) : base(message) { }
    }

    public class AuthException : DropboxException
    {
        public AuthException(string message) : base(message) { }
    }

    public class ApiException<TError> : DropboxException
    {
        public ApiException(TError errorResponse, string message) : base(message)
        {
            ErrorResponse = errorResponse;
        }

        public TError ErrorResponse { get; }
    }

    static class NotLinked
    {
        public static Task<T> Fail<T>() => Task.FromException<T>(new AuthException("Dropbox is not available"));
    }
}

namespace Dropbox.Api.Files
{
    public class FilesUserRoutes
    {
        public Task<ListFolderResult> ListFolderAsync(string path, bool recursive = false, bool includeMediaInfo = false, bool includeDeleted = false,
            bool includeHasExplicitSharedMembers = false, bool includeMountedFolders = true, uint? limit = null, object sharedLink = null,
            object includePropertyGroups = null, bool includeNonDownloadableFiles = true) => NotLinked.Fail<ListFolderResult>();

        public Task<ListFolderResult> ListFolderContinueAsync(string cursor) => NotLinked.Fail<ListFolderResult>();

        public Task<ListFolderLongpollResult> ListFolderLongpollAsync(string cursor, ulong timeout = 30) => NotLinked.Fail<ListFolderLongpollResult>();

        public Task<IDownloadResponse<FileMetadata>> DownloadAsync(string path, string rev = null) => NotLinked.Fail<IDownloadResponse<FileMetadata>>();

        public Task<FileMetadata> UploadAsync(string path, WriteMode mode = null, bool autorename = false, DateTime? clientModified = null, bool mute = false,
            object propertyGroups = null, bool strictConflict = false, string contentHash = null, Stream body = null) => NotLinked.Fail<FileMetadata>();

        public Task<Metadata> GetMetadataAsync(string path, bool includeMediaInfo = false, bool includeDeleted = false, bool includeHasExplicitSharedMembers = false)
            => NotLinked.Fail<Metadata>();

        public Task<DeleteResult> DeleteV2Async(string path, string parentRev = null) => NotLinked.Fail<DeleteResult>();
    }

    public interface IDownloadResponse<out TResponse> : IDisposable
    {
        TResponse Response { get; }
        Task<byte[]> GetContentAsByteArrayAsync();
    }

    public class Metadata
    {
        public string Name { get; protected set; }
        public string PathDisplay { get; protected set; }
        public string PathLower { get; protected set; }
        public bool IsFile => this is FileMetadata;
        public bool IsFolder => this is FolderMetadata;
        public bool IsDeleted => this is DeletedMetadata;
        public FileMetadata AsFile => this as FileMetadata;
    }

    public class FileMetadata : Metadata
    {
        public ulong Size { get; protected set; }
    }

    public class FolderMetadata : Metadata
    {
    }

    public class DeletedMetadata : Metadata
    {
    }

    public class DeleteResult
    {
        public Metadata Metadata { get; protected set; }
    }

    public class ListFolderResult
    {
        public System.Collections.Generic.IList<Metadata> Entries { get; protected set; }
        public string Cursor { get; protected set; }
        public bool HasMore { get; protected set; }
    }

    public class ListFolderLongpollResult
    {
        public bool Changes { get; protected set; }
        public ulong? Backoff { get; protected set; }
    }

    public class ListFolderContinueError
    {
        public bool IsReset { get; protected set; }
    }

    public class ListFolderLongpollError
    {
        public bool IsReset { get; protected set; }
    }

    public class WriteMode
    {
        public sealed class Overwrite : WriteMode
        {
            public static readonly Overwrite Instance = new Overwrite();
        }
    }
}

namespace Dropbox.Api.Users
{
    public class UsersUserRoutes
    {
        public Task<FullAccount> GetCurrentAccountAsync() => NotLinked.Fail<FullAccount>();

        public Task<SpaceUsage> GetSpaceUsageAsync() => NotLinked.Fail<SpaceUsage>();
    }

    public class FullAccount
    {
        public string Email { get; protected set; }
    }

    public class SpaceUsage
    {
        public ulong Used { get; protected set; }
        public SpaceAllocation Allocation { get; protected set; }
    }

    public class SpaceAllocation
    {
        public bool IsIndividual => this is Individual;
        public bool IsTeam => this is Team;
        public Individual AsIndividual => this as Individual;
        public Team AsTeam => this as Team;

        public class Individual : SpaceAllocation
        {
            public IndividualSpaceAllocation Value { get; protected set; }
        }

        public class Team : SpaceAllocation
        {
            public TeamSpaceAllocation Value { get; protected set; }
        }
    }

    public class IndividualSpaceAllocation
    {
        public ulong Allocated { get; protected set; }
    }

    public class TeamSpaceAllocation
    {
        public ulong Allocated { get; protected set; }
    }
}
