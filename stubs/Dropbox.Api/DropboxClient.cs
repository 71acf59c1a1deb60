// Stand-in for Dropbox.Api (Dropbox .NET SDK v2): DropboxClient and its Files/Users routes as Spending Tracker calls them,
// served by LocalStore (the account's files in a local folder). The token is the one the sign-in (Auth) handed back;
// a client without one is refused with AuthException, as Dropbox refuses a missing token.
using System;
using System.Collections.Generic;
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
            Files = new FilesUserRoutes(oauth2AccessToken);
            Users = new UsersUserRoutes(oauth2AccessToken);
        }

        public DropboxClient(string oauth2RefreshToken, string appKey) : this(oauth2RefreshToken)
        {
        }

        public FilesUserRoutes Files { get; }

        public UsersUserRoutes Users { get; }

        public void Dispose()
        {
        }

        /// <summary>Runs a route on the store, as a request: refused without a token.</summary>
        internal static Task<T> Request<T>(string token, Func<T> route)
        {
            if (string.IsNullOrEmpty(token))
            {
                return Task.FromException<T>(new AuthException("invalid_access_token/..."));
            }
            return Task.Run(route);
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

    public class BadInputException : DropboxException
    {
        public BadInputException(string message) : base(message) { }
    }

    public class ApiException<TError> : DropboxException
    {
        public ApiException(TError errorResponse, string message) : base(message)
        {
            ErrorResponse = errorResponse;
        }

        public TError ErrorResponse { get; }
    }
}

namespace Dropbox.Api.Files
{
    public class FilesUserRoutes
    {
        readonly string token;

        internal FilesUserRoutes(string token)
        {
            this.token = token;
        }

        public Task<ListFolderResult> ListFolderAsync(string path, bool recursive = false, bool includeMediaInfo = false, bool includeDeleted = false,
            bool includeHasExplicitSharedMembers = false, bool includeMountedFolders = true, uint? limit = null, object sharedLink = null,
            object includePropertyGroups = null, bool includeNonDownloadableFiles = true)
            => DropboxClient.Request(token, () => LocalStore.ListFolder(path, recursive));

        public Task<ListFolderResult> ListFolderContinueAsync(string cursor)
            => DropboxClient.Request(token, () => LocalStore.ListFolderContinue(cursor));

        // long-poll takes no token on Dropbox either
        public Task<ListFolderLongpollResult> ListFolderLongpollAsync(string cursor, ulong timeout = 30)
            => LocalStore.ListFolderLongpoll(cursor, timeout);

        public Task<IDownloadResponse<FileMetadata>> DownloadAsync(string path, string rev = null)
            => DropboxClient.Request<IDownloadResponse<FileMetadata>>(token, () => new DownloadResponse(LocalStore.Download(path)));

        public Task<FileMetadata> UploadAsync(string path, WriteMode mode = null, bool autorename = false, DateTime? clientModified = null, bool mute = false,
            object propertyGroups = null, bool strictConflict = false, string contentHash = null, Stream body = null)
            => DropboxClient.Request(token, () =>
            {
                var content = new MemoryStream();
                body?.CopyTo(content);
                return LocalStore.Upload(path, content.ToArray());
            });

        public Task<Metadata> GetMetadataAsync(string path, bool includeMediaInfo = false, bool includeDeleted = false, bool includeHasExplicitSharedMembers = false)
            => DropboxClient.Request(token, () => LocalStore.GetMetadata(path, includeDeleted));

        public Task<DeleteResult> DeleteV2Async(string path, string parentRev = null)
            => DropboxClient.Request(token, () => { LocalStore.Delete(path); return new DeleteResult(); });

        class DownloadResponse : IDownloadResponse<FileMetadata>
        {
            readonly byte[] content;

            public DownloadResponse(byte[] content)
            {
                this.content = content;
            }

            public Task<byte[]> GetContentAsByteArrayAsync() => Task.FromResult(content);

            public void Dispose()
            {
            }
        }
    }

    public interface IDownloadResponse<out TResponse> : IDisposable
    {
        Task<byte[]> GetContentAsByteArrayAsync();
    }

    public class Metadata
    {
        internal Metadata(string name, string pathDisplay)
        {
            Name = name;
            PathDisplay = pathDisplay;
        }

        public string Name { get; }
        public string PathDisplay { get; }
        public bool IsFile => this is FileMetadata;
        public bool IsFolder => this is FolderMetadata;
        public bool IsDeleted => this is DeletedMetadata;
        public FileMetadata AsFile => this as FileMetadata;
    }

    public class FileMetadata : Metadata
    {
        internal FileMetadata(string name, string pathDisplay, ulong size, DateTime serverModified) : base(name, pathDisplay)
        {
            Size = size;
            ServerModified = serverModified;
        }

        public ulong Size { get; }
        public DateTime ServerModified { get; }
    }

    public class FolderMetadata : Metadata
    {
        internal FolderMetadata(string name, string pathDisplay) : base(name, pathDisplay) { }
    }

    public class DeletedMetadata : Metadata
    {
        internal DeletedMetadata(string name, string pathDisplay) : base(name, pathDisplay) { }
    }

    public class DeleteResult { }

    public class ListFolderResult
    {
        internal ListFolderResult(IList<Metadata> entries, string cursor)
        {
            Entries = entries;
            Cursor = cursor;
        }

        public IList<Metadata> Entries { get; }
        public string Cursor { get; }
    }

    public class ListFolderLongpollResult
    {
        internal ListFolderLongpollResult(bool changes)
        {
            Changes = changes;
        }

        public bool Changes { get; }
        public ulong? Backoff { get; }
    }

    // route errors (the tags the callers test)
    public class ListFolderError { }

    public class ListFolderContinueError
    {
        internal ListFolderContinueError(bool reset) { IsReset = reset; }
        public bool IsReset { get; }
    }

    public class ListFolderLongpollError
    {
        internal ListFolderLongpollError(bool reset) { IsReset = reset; }
        public bool IsReset { get; }
    }

    public class DownloadError { }

    public class UploadError { }

    public class GetMetadataError { }

    public class DeleteError { }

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
        readonly string token;

        internal UsersUserRoutes(string token)
        {
            this.token = token;
        }

        /// <summary>The account is the local user who owns the store folder.</summary>
        public Task<FullAccount> GetCurrentAccountAsync()
            => DropboxClient.Request(token, () => new FullAccount(Environment.UserName + "@" + Environment.MachineName.ToLowerInvariant()));

        /// <summary>Used: the store's files; allocated: that plus the free space of the disk the store is on.</summary>
        public Task<SpaceUsage> GetSpaceUsageAsync()
            => DropboxClient.Request(token, () => new SpaceUsage(LocalStore.SpaceUsage()));
    }

    public class FullAccount
    {
        internal FullAccount(string email)
        {
            Email = email;
        }

        public string Email { get; }
    }

    public class SpaceUsage
    {
        internal SpaceUsage((ulong used, ulong allocated) usage)
        {
            Used = usage.used;
            Allocation = new SpaceAllocation.Individual(usage.allocated);
        }

        public ulong Used { get; }
        public SpaceAllocation Allocation { get; }
    }

    public class SpaceAllocation
    {
        public bool IsIndividual => this is Individual;
        public bool IsTeam => this is Team;
        public Individual AsIndividual => this as Individual;
        public Team AsTeam => this as Team;

        public class Individual : SpaceAllocation
        {
            internal Individual(ulong allocated)
            {
                Value = new IndividualSpaceAllocation(allocated);
            }

            public IndividualSpaceAllocation Value { get; }
        }

        public class Team : SpaceAllocation
        {
            public TeamSpaceAllocation Value { get; }
        }
    }

    public class IndividualSpaceAllocation
    {
        internal IndividualSpaceAllocation(ulong allocated)
        {
            Allocated = allocated;
        }

        public ulong Allocated { get; }
    }

    public class TeamSpaceAllocation
    {
        public ulong Allocated { get; }
    }
}
