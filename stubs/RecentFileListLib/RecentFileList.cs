// Stand-in for RecentFileListLib (not served here): a separator placed in a menu item that lists
// the recent files after itself in that menu item and keeps them under a registry key of the
// current user.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Common
{
    public class RecentFileList : Separator
    {
        private const int MaxFiles = 10;

        private readonly List<string> files = new List<string>();
        private readonly List<MenuItem> menuItems = new List<MenuItem>();
        private string registryKey;

        public RecentFileList()
        {
            Loaded += (sender, e) => Refresh();
        }

        public event EventHandler<MenuClickEventArgs> MenuClick;

        public void UseRegistryPersister(string key)
        {
            registryKey = key;
            files.Clear();
            using (RegistryKey storage = Registry.CurrentUser.OpenSubKey(key))
            {
                if (storage != null)
                {
                    files.AddRange(storage.GetValueNames().OrderBy(n => int.Parse(n)).Select(n => (string)storage.GetValue(n)));
                }
            }

            Refresh();
        }

        public void InsertFile(string filepath)
        {
            files.RemoveAll(f => string.Equals(f, filepath, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, filepath);
            if (files.Count > MaxFiles)
            {
                files.RemoveRange(MaxFiles, files.Count - MaxFiles);
            }

            Save();
        }

        public void RemoveFile(string filepath)
        {
            files.RemoveAll(f => string.Equals(f, filepath, StringComparison.OrdinalIgnoreCase));
            Save();
        }

        private void Save()
        {
            if (registryKey != null)
            {
                Registry.CurrentUser.DeleteSubKeyTree(registryKey, false);
                using (RegistryKey storage = Registry.CurrentUser.CreateSubKey(registryKey))
                {
                    for (int i = 0; i < files.Count; i++)
                    {
                        storage.SetValue(i.ToString(), files[i]);
                    }
                }
            }

            Refresh();
        }

        private void Refresh()
        {
            var parent = Parent as MenuItem;
            if (parent == null)
            {
                return;
            }

            foreach (MenuItem item in menuItems)
            {
                parent.Items.Remove(item);
            }

            menuItems.Clear();
            int index = parent.Items.IndexOf(this);
            for (int i = 0; i < files.Count; i++)
            {
                string filepath = files[i];
                var item = new MenuItem { Header = string.Format("_{0} {1}", i + 1, filepath) };
                item.Click += (sender, e) => MenuClick?.Invoke(this, new MenuClickEventArgs(filepath));
                menuItems.Add(item);
                parent.Items.Insert(++index, item);
            }

            Visibility = files.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public class MenuClickEventArgs : EventArgs
    {
        public MenuClickEventArgs(string filepath)
        {
            Filepath = filepath;
        }

        public string Filepath { get; private set; }
    }
}
