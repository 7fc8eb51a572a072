/*
 * Provides in-memory versions of the sync endpoint types for the sync tests. MemFolder holds lists
 * of MemFile and child MemFolder objects and builds trees fluently. Files and folders return
 * MemAction objects that capture a closure, so the tree changes only when Execute runs. Each
 * action carries a category, a sort order (Created 1, Updated 2, Deleted 3) and a destructive
 * flag. Listing renders a tree as sorted text so two trees can be compared as strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BELTETRA.Organizer.Core.Command;
using BELTETRA.Organizer.Core.Sync;

namespace BELTETRA.Tests.OrganizerCore
{
    // In-memory sync endpoint, as the library's caller would hand one in.
    public class MemAction : SyncAction
    {
        private readonly string category, name;
        private readonly int order;
        private readonly bool destructive;
        private readonly Action run;

        public MemAction(string category, string name, int order, bool destructive, Action run)
        {
            this.category = category; this.name = name; this.order = order; this.destructive = destructive; this.run = run;
        }

        public override string Category { get { return category; } }
        /// <summary>
        /// Descriptions such as "Updated a.txt" are the strings the sync tests compare against.
        /// </summary>
        public override string Description { get { return category + " " + name; } }
        public override string Result { get { return name; } }
        public override int SortOrder { get { return order; } }
        public override bool IsDestructive { get { return destructive; } }
        public override void Execute(ICommandContext context) { run(); }
    }

    public class MemFile : ISyncItem
    {
        private readonly MemFolder folder;

        public MemFile(MemFolder folder, string name, string text, int day)
        {
            // Only the day within one fixed month varies, so timestamps differ by the day argument
            // alone and copies pass the day through.
            this.folder = folder; Name = name; Text = text; LastChanged = new DateTime(2020, 1, day);
        }

        public string Text { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// An item made by GetEmptyItem has null Text and therefore reports that it does not exist.
        /// </summary>
        public bool Exists { get { return Text != null; } }
        public string FullName { get { return folder.FullName + "/" + Name; } }
        public DateTime LastChanged { get; private set; }
        public long Size { get { return Text.Length; } }
        public Stream GetStream() { return new MemoryStream(Encoding.UTF8.GetBytes(Text)); }

        public ISyncAction UpdateWith(ISyncItem source)
        {
            // The closure casts source to MemFile, so this update works only between in-memory
            // items; it copies both the text and the timestamp.
            return new MemAction("Updated", Name, 2, false, () => { Text = ((MemFile)source).Text; LastChanged = source.LastChanged; });
        }

        public ISyncAction CreateInContainer(ISyncItem source, ISyncContainer target)
        {
            return new MemAction("Created", source.Name, 1, false, () => ((MemFolder)target).File(source.Name, ((MemFile)source).Text, source.LastChanged.Day));
        }

        public ISyncAction Delete()
        {
            // Deletions are flagged destructive; the sync tests show that the runner skips them
            // unless destructive actions are allowed.
            return new MemAction("Deleted", Name, 3, true, () => folder.Files.Remove(this));
        }
    }

    public class MemFolder : ISyncContainer
    {
        public readonly List<MemFile> Files = new List<MemFile>();
        public readonly List<MemFolder> Folders = new List<MemFolder>();
        private readonly MemFolder parent;

        public MemFolder(string name, MemFolder parent = null, bool exists = true)
        {
            Name = name; this.parent = parent; Exists = exists;
        }

        public string Name { get; private set; }
        public bool Exists { get; private set; }
        public string FullName { get { return parent == null ? Name : parent.FullName + "/" + Name; } }
        public IList<ISyncItem> GetItems(ICommandContext context) { return Files.ToList<ISyncItem>(); }
        public IList<ISyncContainer> GetContainers(ICommandContext context) { return Folders.ToList<ISyncContainer>(); }
        /// <summary>
        /// Placeholders stand in for the missing side of a comparison: a nameless folder with
        /// Exists false, or a file with null name and text.
        /// </summary>
        public ISyncContainer GetEmptyContainer() { return new MemFolder(null, this, false); }
        public ISyncItem GetEmptyItem() { return new MemFile(this, null, null, 1); }

        public MemFolder File(string name, string text, int day)
        {
            Files.Add(new MemFile(this, name, text, day));
            return this;
        }

        public MemFolder Folder(string name)
        {
            var folder = new MemFolder(name, this);
            Folders.Add(folder);
            return folder;
        }

        public ISyncAction CreateInContainer(ISyncContainer source, ISyncContainer parentContainer)
        {
            // Creating a folder copies the whole source subtree into the parent at execution time.
            return new MemAction("Created", source.Name, 1, false, () => ((MemFolder)parentContainer).CopyIn((MemFolder)source));
        }

        public ISyncAction Delete()
        {
            return new MemAction("Deleted", Name, 3, true, () => parent.Folders.Remove(this));
        }

        /// <summary>
        /// Adds source as a new child, copies each file's name, text and day into it, then recurses
        /// into each subfolder with that child as the target.
        /// </summary>
        private void CopyIn(MemFolder source)
        {
            MemFolder copy = Folder(source.Name);
            source.Files.ForEach(f => copy.File(f.Name, f.Text, f.LastChanged.Day));
            source.Folders.ForEach(copy.CopyIn);
        }

        public string Listing
        {
            get
            {
                // Files come first, then folders with their own listing in braces, each group
                // sorted by name; a folder "both" holding f.txt with text 1 on day 1 renders as
                // both{f.txt=1@1}.
                return string.Join(";", Files.OrderBy(f => f.Name).Select(f => f.Name + "=" + f.Text + "@" + f.LastChanged.Day)
                    .Concat(Folders.OrderBy(d => d.Name).Select(d => d.Name + "{" + d.Listing + "}")));
            }
        }
    }
}
