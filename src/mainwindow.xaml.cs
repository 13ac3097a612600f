using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace createLibHeaderFile
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Set only in MenuItem_Click_Open; both header files are written into this folder.
        /// </summary>
        string folderName = "";
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds to whatever the list boxes already hold without clearing them, so opening twice
        /// lists the same files twice.
        /// </summary>
        private void MenuItem_Click_Open(object sender, RoutedEventArgs e)
        {
            LinkedList<string> releaseElements = null;
            LinkedList<string> debugElements = null;
            var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog("フォルダの選択");
            dialog.IsFolderPicker = true;
            if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                folderName = dialog.FileName;
                string debug = debugOptionNameTextBox.Text;
                // With "d" in the text box this becomes "d.lib", and the pattern below becomes
                // "*d.lib", which matches "zlibd.lib".
                debug += ".lib";
                // This result also contains the debug files; the loop further down removes them
                // from the release list.
                string[] allLibFile = Directory.GetFiles(folderName, "*.lib", SearchOption.TopDirectoryOnly);
                string[] debugLibFile = Directory.GetFiles(folderName, @"*" + debug, SearchOption.TopDirectoryOnly);
                if (allLibFile.Any())
                {
                    var iteratorCounter = 0;
                    // Sorting the full paths first gives the same order as sorting the names,
                    // because every path starts with the same folder.
                    Array.Sort(allLibFile);
                    foreach (var str in allLibFile)
                    {
                        // Keeps only the text after the last backslash, so "C:\libs\zlib.lib"
                        // becomes "zlib.lib".
                        var fname = str.Split('\\');
                        allLibFile[iteratorCounter] = fname[fname.Length - 1];
                        iteratorCounter++;
                    }

                    releaseElements = new LinkedList<string>(allLibFile);
                    var current = releaseElements.First;
                    while (current != null)
                    {
                        // A case-insensitive substring test, so a name is counted as debug
                        // wherever "d.lib" appears in it, not only at the end.
                        if (current.Value.IndexOf(debug, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            // The node is kept in tmp and current is advanced before removal,
                            // because a node that has been removed no longer links to the next
                            // one.
                            var tmp = current;
                            if (current.Next == null)
                            {
                                releaseElements.Remove(tmp);
                                break;
                            }
                            current = current.Next;
                            releaseElements.Remove(tmp);
                        }
                        else
                        {
                            current = current.Next;
                        }
                    }

                    foreach (var item in releaseElements)
                    {
                        ReleaseListBox.Items.Add(new ListBoxItem { Content = item });
                    }

                }
                if (debugLibFile.Any())
                {
                    var iteratorCounter = 0;
                    foreach (var str in debugLibFile)
                    {
                        var fname = str.Split('\\');
                        debugLibFile[iteratorCounter] = fname[fname.Length - 1];
                        iteratorCounter++;
                    }
                    // Here the names are sorted after trimming, which gives the same order as the
                    // release list.
                    Array.Sort(debugLibFile);

                    debugElements = new LinkedList<string>(debugLibFile);
                    foreach (var item in debugElements)
                    {
                        DebugListBox.Items.Add(new ListBoxItem { Content = item });
                    }
                }
            }
            else
            {
                MessageBox.Show("キャンセルされました");
            }
        }

        /// <summary>
        /// Merges both lists, sorts the merged list and splits it again using the current text box
        /// suffix. Any manual drag moves are undone, and a changed suffix reclassifies every entry.
        /// </summary>
        private void SortingButton_Click(object sender, RoutedEventArgs e)
        {
            // Both lists are empty when no folder has been opened yet or after ClearButton_Click.
            if((ReleaseListBox.Items.Count == 0) && (DebugListBox.Items.Count == 0))
            {
                MessageBox.Show("フォルダを選択してください");
                return;
            }
            var lstr = new List<string>();
            if (ReleaseListBox != null)
            {
                if (ReleaseListBox.HasItems)
                {
                    foreach (ListBoxItem item in ReleaseListBox.Items)
                    {
                        string str = item.Content as string;
                        lstr.Add(str);
                    }
                }
            }
            if (DebugListBox != null)
            {
                if (DebugListBox.HasItems)
                {
                    foreach (ListBoxItem item in DebugListBox.Items)
                    {
                        string str = item.Content as string;
                        lstr.Add(str);
                    }
                }
            }
            ReleaseListBox.Items.Clear();
            DebugListBox.Items.Clear();
            lstr.Sort();
            // Uses the same substring rule as MenuItem_Click_Open, so an entry lands in the same
            // list it would get on open.
            string debug = debugOptionNameTextBox.Text;
            debug += ".lib";
            foreach (var item in lstr)
            {
                if(item.IndexOf(debug, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    DebugListBox.Items.Add(new ListBoxItem { Content = item });
                }
                else
                {
                    ReleaseListBox.Items.Add(new ListBoxItem { Content = item });
                }
            }
        }


        private void ListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var list = sender as ListBox;
            if (list != null && list.SelectedItem != null)
            {
                // A drag starts only when the list already has a selection. The dragged object is
                // the ListBoxItem under the mouse, which the selection has not reached yet; Drop
                // reads it back by type.
                var item = ItemsControl.ContainerFromElement(list, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (item != null) DragDrop.DoDragDrop(list, item, DragDropEffects.Move);
            }
        }
        private void ListBox_Drop(object sender, DragEventArgs e)
        {
            var list = sender as ListBox;
            // The payload is the ListBoxItem set by ListBox_PreviewMouseLeftButtonDown.
            var item = (ListBoxItem)e.Data.GetData(typeof(ListBoxItem));
            if (item == null) return;
            // A drop on the item's own list does nothing, so entries cannot be reordered within
            // one list.
            if (list == (ListBox)item.Parent) return;
            ((ListBox)item.Parent).Items.Remove(item);
            if (list != null)
            {
                // With a selection, the item is inserted at the selected index, ahead of the
                // selected entry; otherwise it is appended at the end.
                if (list.SelectedItem == null) list.Items.Add(item);
                else list.Items.Insert(list.SelectedIndex, item);
            }
        }

        private void ListBox_DragOver(object sender, DragEventArgs e)
        {
            // Only ListBoxItem payloads get the Move effect; any other data keeps the default
            // effect.
            if (e.Data.GetDataPresent(typeof(ListBoxItem)))
                e.Effects = DragDropEffects.Move;
        }

        private void MakeButton_Click(object sender, RoutedEventArgs e)
        {
            // folderName is set only when the folder dialog returns OK, so an empty value means no
            // folder was chosen.
            if (folderName == "")
            {
                MessageBox.Show("フォルダを選択してから押してください");
                return;
            }

            using StreamWriter swr = new StreamWriter(folderName + @"\releaseLib.h", false, Encoding.GetEncoding("utf-8"));
            using StreamWriter swd = new StreamWriter(folderName + @"\debugLib.h", false, Encoding.GetEncoding("utf-8"));
            swr.WriteLine("#pragma once");
            swd.WriteLine("#pragma once");
            foreach (ListBoxItem item in ReleaseListBox.Items)
            {
                string str = item.Content as string;
                swr.WriteLine("#pragma comment(lib, \"" + str + "\")");
            }
            foreach (ListBoxItem item in DebugListBox.Items)
            {
                string str = item.Content as string;
                swd.WriteLine("#pragma comment(lib, \"" + str + "\")");
            }
            
            // Closing here flushes both files before the message box appears; the using
            // declarations also dispose them when the method ends.
            swr.Close();
            swd.Close();
            MessageBox.Show(folderName + "に書きだしました");
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            if (ReleaseListBox != null)
            {
                if (ReleaseListBox.HasItems)
                {
                    ReleaseListBox.Items.Clear();
                }
            }
            if (DebugListBox != null)
            {
                if (DebugListBox.HasItems)
                {
                    DebugListBox.Items.Clear();
                }
            }
        }

        private void ClearSelected_Click(object sender, RoutedEventArgs e)
        {
            ListBox selectedList;
            // Only one list is handled per click; when both lists have a selection, the release
            // list wins.
            if (ReleaseListBox.SelectedItem != null)
            {
                selectedList = ReleaseListBox;
            }
            else if (DebugListBox.SelectedItem != null)
            {
                selectedList = DebugListBox;
            }else
            {
                return;
            }
            // SelectedItem is the ListBoxItem itself, because every entry was added as a
            // ListBoxItem.
            selectedList.Items.Remove(selectedList.SelectedItem);
        }
    }
}
