/*
 * Tracks the file behind the editor: its name, whether it has unsaved edits, and whether it
 * changed on disk. Text moves only through events: ContentRequested pulls the editor's text for
 * saving, and ContentSet pushes loaded or template text in. Setting FileName replaces a
 * FileSystemWatcher on that one file, and its write notifications set FileHasChangedOutOfProc.
 * New, Load and Reload first offer to save unsaved edits through CheckAndSaveModifications and
 * stop when it returns false.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace EffectEd
{
    public class DocumentController
    {
        private const string FileDialogFilter = "Effect files (*.fx;*.hlsl)|*.fx;*.hlsl|All files|*.*";
        private string _currentFileName;
        private FileSystemWatcher _watcher;
        private bool _modified;

        public EventHandler FileNameChanged;
        public EventHandler<ContentEventArgs> ContentSet; 
        public EventHandler ModifiedChanged;
        public EventHandler<ContentEventArgs> ContentRequested;

        /// <summary>
        /// Returns true when the caller may discard the current text: nothing was modified, the
        /// user chose No, or the user chose Yes and the save succeeded. Cancel, or a save that
        /// fails or is cancelled, returns false.
        /// </summary>
        public bool CheckAndSaveModifications()
        {
            if (_modified)
            {
                var result = System.Windows.MessageBox.Show("Current document has been modified. Save it first?",
                                                            "Save first",
                                                            System.Windows.MessageBoxButton.YesNoCancel);
                if (result == System.Windows.MessageBoxResult.Yes)
                    return Save();
                if (result == System.Windows.MessageBoxResult.Cancel)
                    return false;
            }
            return true;
        }

        public bool Save()
        {
            // Without a file name, SaveAs asks for one and calls back into Save after setting it.
            if (FileName == null)
                return SaveAs();
            // Events are paused around the write so the editor's own save is not flagged as an
            // outside change, and resume whether or not the write succeeds.
            _watcher.EnableRaisingEvents = false;
            try
            {
                File.WriteAllText(FileName, GetContent());
            }
            catch (Exception ex)
            {
                // A failed write is shown and leaves Modified set.
                System.Windows.MessageBox.Show(ex.Message, "Save failed", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return false;
            }
            finally
            {
                _watcher.EnableRaisingEvents = true;
            }
            // Cleared only after a successful write.
            Modified = false;
            return true;
        }

        /// <summary>
        /// A ContentRequested handler is expected to put the editor's text into e.Content, which is
        /// then returned.
        /// </summary>
        private string GetContent()
        {
            var e = new ContentEventArgs();
            if (ContentRequested != null)
            {
                ContentRequested(this, e);
            }
            return e.Content;
        }

        public bool SaveAs()
        {
            // The dialog starts at the current file name, if there is one.
            var sd = new SaveFileDialog
                         {
                             FileName = _currentFileName,
                             DefaultExt = "fx",
                             Title = "Save effect file",
                             Filter = FileDialogFilter
                         };
            if (sd.ShowDialog().Value)
            {
                FileName = sd.FileName;
                return Save();
            }
            return false;
        }

        public void New()
        {
            string templateFilename;
            // The template is chosen before the unsaved-edits prompt, so cancelling the template
            // window leaves everything as it was.
            if (ChooseTemplate(out templateFilename))
            {
                if (CheckAndSaveModifications())
                {
                    MakeNew(templateFilename);
                }
            }
        }

        private bool ChooseTemplate(out string filename)
        {
            var chooseTemplateWindow = new ChooseTemplateWindow();
            var result = chooseTemplateWindow.ShowDialog();
            if (result.HasValue && result.Value)
            {
                filename = chooseTemplateWindow.SelectedFilename;
                return true;
            }
            filename = null;
            return false;
        }

        private void MakeNew(string templateFilename)
        {
            if (ContentSet != null)
            {
                ContentSet(this, new ContentEventArgs {Content = File.ReadAllText(templateFilename)});
            }
            // Clearing FileName stops watching the old file, so the next Save goes through SaveAs.
            FileName = null;
        }

        public void Load()
        {
            if (!CheckAndSaveModifications()) return;
            var ofd = new OpenFileDialog
                          {
                              Filter = FileDialogFilter,
                              Title = "Load effect file",
                              DefaultExt = "fx"
                          };
            if (ofd.ShowDialog().Value)
            {
                LoadUnsafe(ofd.FileName);
            }
        }

        public void Load(string filename)
        {
            if (!CheckAndSaveModifications()) return;
            // Reload comes through here too, so it also prompts about unsaved edits before
            // rereading the file.
            LoadUnsafe(filename);
        }

        private void LoadUnsafe(string fileName)
        {
            // A start argument may name the file relative to the working folder.
            FileName = Path.GetFullPath(fileName);
            if (ContentSet != null)
            {
                ContentSet(this, new ContentEventArgs {Content = File.ReadAllText(fileName)});
            }
            // Cleared after ContentSet so the freshly loaded text counts as unmodified.
            Modified = false;
        }

        public void Reload()
        {
            Load(FileName);
        }

        private void WatcherOnChanged(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            // This handler only sets the flag, once for each LastWrite notification, and nothing
            // in this class clears it. FileSystemWatcher raises it on a worker thread, not the UI
            // thread.
            FileHasChangedOutOfProc = true;
        }

        public string FileName
        {
            get { return _currentFileName; }
            set
            {
                _currentFileName = value;
                // The watcher of the file open before stops, so it flags no changes to a file no
                // longer open.
                if (_watcher != null)
                    _watcher.Dispose();
                if (value != null)
                {
                    // The watcher covers just this file name in its folder and reports only
                    // changes to the last-write time.
                    _watcher = new FileSystemWatcher(Path.GetDirectoryName(value), Path.GetFileName(value))
                    {NotifyFilter = NotifyFilters.LastWrite};
                    _watcher.Changed += WatcherOnChanged;
                    _watcher.EnableRaisingEvents = true;
                }
                if (FileNameChanged != null)
                {
                    FileNameChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool Modified
        {
            get { return _modified; }
            set
            {
                // ModifiedChanged fires on every assignment, even when the value does not change.
                _modified = value;
                if (ModifiedChanged != null)
                {
                    ModifiedChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool FileHasChangedOutOfProc { get; set; }
    }
}
