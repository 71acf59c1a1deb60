// Stand-in for the Dropbox server (API v2) behind Dropbox.Api: the account's files are kept in a local folder, named by
// the environment variable DROPBOX_STORE (default: <LocalApplicationData>/dropbox-standin). Paths are Dropbox paths
// ("" is the root, "/Backups/Android/x" a file), compared without case as Dropbox does.
// A journal in the folder (.journal: a generation id, then the path of each change, one a line) gives list cursors their
// deltas for continue and long-poll; a cursor from another generation is reset, as Dropbox resets cursors it can no longer
// serve. A lock file (.lock) serialises the clients, also those of other processes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dropbox.Api.Files;

namespace Dropbox.Api
{
    public static class LocalStore
    {
        const string JournalName = ".journal";
        const string LockName = ".lock";

        /// <summary>The folder holding the account's files (DROPBOX_STORE).</summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("DROPBOX_STORE");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "dropbox-standin");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>Starts a new journal generation: every cursor handed out so far is reset.</summary>
        public static void ResetCursors()
        {
            locked(root => { File.Delete(Path.Combine(root, JournalName)); return 0; });
        }

        static T locked<T>(Func<string, T> body, string root = null)
        {
            root ??= Folder;
            FileStream lockFile = null;
            while (lockFile == null)
            {
                try
                {
                    lockFile = new FileStream(Path.Combine(root, LockName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException e) when (!(e is DirectoryNotFoundException))
                {
                    Thread.Sleep(5);
                }
            }
            using (lockFile)
            {
                return body(root);
            }
        }

        #region Journal

        class Journal
        {
            public string Generation;
            public List<string> Paths;

            public static Journal Read(string root)
            {
                string file = Path.Combine(root, JournalName);
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N") + "\n");
                }
                string[] lines = File.ReadAllLines(file);
                return new Journal { Generation = lines[0], Paths = lines.Skip(1).ToList() };
            }

            public static void Append(string root, string path)
            {
                File.AppendAllText(Path.Combine(root, JournalName), path + "\n");
            }

            /// <summary>The paths in scope changed after change number seq, each once, in the order of its last change.</summary>
            public List<string> ChangedSince(int seq, string folder, bool recursive)
            {
                var changed = new List<string>();
                for (int i = Paths.Count - 1; i >= seq; i--)
                {
                    string path = Paths[i];
                    if (inScope(path, folder, recursive) && !changed.Contains(path, StringComparer.OrdinalIgnoreCase))
                    {
                        changed.Insert(0, path);
                    }
                }
                return changed;
            }
        }

        static bool inScope(string path, string folder, bool recursive)
        {
            if (path.Equals(folder, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (!path.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return recursive || path.LastIndexOf('/') == folder.Length;
        }

        static string cursor(Journal journal, string folder, bool recursive)
        {
            return string.Join("|", journal.Generation, journal.Paths.Count, recursive ? "r" : "-", folder);
        }

        static (string generation, int seq, bool recursive, string folder) parseCursor(string cursor)
        {
            string[] parts = (cursor ?? "").Split('|', 4);
            if (parts.Length != 4 || !int.TryParse(parts[1], out int seq))
            {
                throw new BadInputException("Error in call to API function: cursor: invalid cursor");
            }
            return (parts[0], seq, parts[2] == "r", parts[3]);
        }

        #endregion

        #region Paths and metadata

        static string normalise(string path)
        {
            if (path == null || (path.Length > 0 && !path.StartsWith("/")))
            {
                throw new BadInputException("Error in call to API function: path: '" + path + "' did not match pattern");
            }
            return path.TrimEnd('/');
        }

        static string local(string root, string path)
        {
            return path.Length == 0 ? root : Path.Combine(root, path.Substring(1).Replace('/', Path.DirectorySeparatorChar));
        }

        static string name(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        static Metadata metadata(string root, string path)
        {
            string file = local(root, path);
            if (File.Exists(file))
            {
                var info = new FileInfo(file);
                return new FileMetadata(name(path), path, (ulong)info.Length, info.LastWriteTimeUtc);
            }
            if (path.Length > 0 && Directory.Exists(file))
            {
                return new FolderMetadata(name(path), path);
            }
            return null;
        }

        static bool hidden(string root, string file)
        {
            return Path.GetDirectoryName(file) == root.TrimEnd(Path.DirectorySeparatorChar) && (Path.GetFileName(file) == JournalName || Path.GetFileName(file) == LockName);
        }

        static ApiException<TError> notFound<TError>(TError error, string route, string path) where TError : new()
        {
            return new ApiException<TError>(error, route + "/not_found/... (" + path + ")");
        }

        #endregion

        #region Routes

        internal static ListFolderResult ListFolder(string path, bool recursive)
        {
            path = normalise(path);
            return locked(root =>
            {
                string folder = local(root, path);
                if (!Directory.Exists(folder))
                {
                    throw notFound(new ListFolderError(), "path", path);
                }
                var entries = new List<Metadata>();
                foreach (string entry in Directory.EnumerateFileSystemEntries(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).OrderBy(e => e, StringComparer.Ordinal))
                {
                    if (!hidden(root, entry))
                    {
                        entries.Add(metadata(root, path + "/" + Path.GetRelativePath(folder, entry).Replace(Path.DirectorySeparatorChar, '/')));
                    }
                }
                return new ListFolderResult(entries, cursor(Journal.Read(root), path, recursive));
            });
        }

        internal static ListFolderResult ListFolderContinue(string cursor)
        {
            var (generation, seq, recursive, folder) = parseCursor(cursor);
            return locked(root =>
            {
                Journal journal = Journal.Read(root);
                if (journal.Generation != generation)
                {
                    throw new ApiException<ListFolderContinueError>(new ListFolderContinueError(true), "reset/...");
                }
                var entries = journal.ChangedSince(seq, folder, recursive).Select(p => metadata(root, p) ?? new DeletedMetadata(name(p), p)).ToList();
                return new ListFolderResult(entries, LocalStore.cursor(journal, folder, recursive));
            });
        }

        internal static async Task<ListFolderLongpollResult> ListFolderLongpoll(string cursor, ulong timeout)
        {
            var (generation, seq, recursive, folder) = parseCursor(cursor);
            DateTime end = DateTime.UtcNow.AddSeconds(Math.Clamp(timeout, 30, 480));
            string store = Folder;
            while (true)
            {
                // the store of the request: a poll left running after its store went ends then
                bool changes = locked(root =>
                {
                    Journal journal = Journal.Read(root);
                    if (journal.Generation != generation)
                    {
                        throw new ApiException<ListFolderLongpollError>(new ListFolderLongpollError(true), "reset/...");
                    }
                    return journal.ChangedSince(seq, folder, recursive).Count > 0;
                }, store);
                if (changes || DateTime.UtcNow >= end)
                {
                    return new ListFolderLongpollResult(changes);
                }
                await Task.Delay(100);
            }
        }

        internal static byte[] Download(string path)
        {
            path = normalise(path);
            return locked(root =>
            {
                if (!(metadata(root, path) is FileMetadata))
                {
                    throw notFound(new DownloadError(), "path", path);
                }
                return File.ReadAllBytes(local(root, path));
            });
        }

        internal static FileMetadata Upload(string path, byte[] content)
        {
            path = normalise(path);
            return locked(root =>
            {
                Journal journal = Journal.Read(root);
                string folder = "";
                foreach (string part in path.Substring(1).Split('/').SkipLast(1))
                {
                    folder += "/" + part;
                    if (File.Exists(local(root, folder)))
                    {
                        throw new ApiException<UploadError>(new UploadError(), "path/conflict/file/... (" + folder + ")");
                    }
                    if (!Directory.Exists(local(root, folder)))
                    {
                        Directory.CreateDirectory(local(root, folder));
                        Journal.Append(root, folder);
                    }
                }
                string file = local(root, path);
                if (Directory.Exists(file))
                {
                    throw new ApiException<UploadError>(new UploadError(), "path/conflict/folder/... (" + path + ")");
                }
                // an upload of the same content changes nothing, as on Dropbox
                if (!File.Exists(file) || !File.ReadAllBytes(file).AsSpan().SequenceEqual(content))
                {
                    File.WriteAllBytes(file, content);
                    Journal.Append(root, path);
                }
                return (FileMetadata)metadata(root, path);
            });
        }

        internal static Metadata GetMetadata(string path, bool includeDeleted)
        {
            path = normalise(path);
            return locked(root =>
            {
                Metadata found = metadata(root, path);
                if (found == null && includeDeleted && Journal.Read(root).Paths.Contains(path, StringComparer.OrdinalIgnoreCase))
                {
                    found = new DeletedMetadata(name(path), path);
                }
                return found ?? throw notFound(new GetMetadataError(), "path", path);
            });
        }

        internal static Metadata Delete(string path)
        {
            path = normalise(path);
            return locked(root =>
            {
                Metadata found = metadata(root, path) ?? throw notFound(new DeleteError(), "path_lookup", path);
                if (found.IsFile)
                {
                    File.Delete(local(root, path));
                }
                else
                {
                    Directory.Delete(local(root, path), true);
                }
                Journal.Append(root, path);
                return found;
            });
        }

        internal static (ulong used, ulong allocated) SpaceUsage()
        {
            return locked(root =>
            {
                ulong used = 0;
                foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).Where(f => !hidden(root, f)))
                {
                    used += (ulong)new FileInfo(file).Length;
                }
                return (used, used + (ulong)new DriveInfo(root).AvailableFreeSpace);
            });
        }

        #endregion
    }
}
