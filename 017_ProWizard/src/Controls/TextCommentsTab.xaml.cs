/*
 * Edits the text comments of one report item's IR images as a single flat, grouped list.
 * rli.TextComments holds one list per IR image. editItem holds the same comments flattened in IR
 * order, each tagged with its image file name for grouping. GetIRIndex and GetFlatIndex translate
 * between a flat position and an IR index plus comment position. Every add, delete, edit or
 * template merge changes both structures in step, then raises TextCommentChanged. The voice
 * buttons only forward commands through PlayVoiceComment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using ProWizard.Objects;
using System.Collections.ObjectModel;
using WizardClassLibrary;

namespace ProWizard.Controls
{
    /// <summary>
    /// Interaction logic for TextCommentsTab.xaml
    /// </summary>
    public partial class TextCommentsTab : UserControl
    {
        /// <summary>
        /// IR index of the comment last edited, added or deleted, recomputed through GetIRIndex and
        /// passed in TextCommentChanged.
        /// </summary>
        int editIRIndex;
        /// <summary>
        /// Only set from outside through EditPageIndex; passed unchanged in every
        /// TextCommentChanged.
        /// </summary>
        int editPageIndex;
        /// <summary>
        /// Flat list bound to lbTextComments: the comments of IR 0, then IR 1, and so on, matching
        /// rli.TextComments entry for entry.
        /// </summary>
        ObservableCollection<ExTextComment> editItem; 
        /// <summary>
        /// Item whose comments are shown; set by FillTextComments and set to null by
        /// InitTextComments.
        /// </summary>
        ReportListViewItem rli;
        CollectionView groupView;
        TextBox editingControl = new TextBox();
        /// <summary>
        /// Default label and value loaded from resources, used for new, placeholder and reset
        /// comments.
        /// </summary>
        string commentLabel;
        string commentValue;

        /// <summary>
        /// Text comment delegate for chaning the ImageList in the TemplateFile
        /// </summary>
        /// <param name="data">ReportListViewItem sending object</param>
        /// <param name="e">TextCommentChangedEventArgs data</param>
        public delegate void TextCommentChangedEventHandler(object data, TextCommentChangedEventArgs e);

        /// <summary>
        /// Plays voice comment delegate (synchronization between two lists views)
        /// </summary>
        /// <param name="data">ReportListViewItem sending object</param>
        public delegate void PlayVoiceCommentEventHandler(object data);

        public event TextCommentChangedEventHandler TextCommentChanged;
        public event PlayVoiceCommentEventHandler PlayVoiceComment;

        public int EditIRIndex { get { return editIRIndex; } set { editIRIndex = value; } }
        public int EditPageIndex { get { return editPageIndex; } set { editPageIndex = value; } }
        public ObservableCollection<ExTextComment> EditItem { get { return editItem; } set { editItem = value; } }

        public TextCommentsTab()
        {
            InitializeComponent();
            editItem = new ObservableCollection<ExTextComment>();
            lbTextComments.ItemsSource = editItem;

            editingControl.GotFocus += new RoutedEventHandler(editingControl_GotFocus);
            // Through this handler each ExTextComment added to editItem gets a PropertyChanged
            // handler, so edits made in the list reach EndEditing.
            editItem.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(editItem_CollectionChanged);

            // A class handler fires for every TextBox in the application, not only those in this
            // control, so focusing any TextBox selects all its text.
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox),
                System.Windows.UIElement.GotFocusEvent,
                new RoutedEventHandler(editingControl_GotFocus));

            // AddGrouping needs ItemsSource set above, or it returns without grouping.
            AddGrouping();
            LoadResourceStrings();
        }

        private void editItem_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Unhooking removed items and hooking added ones ties item_PropertyChanged to the
            // items that Add and Remove change.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Remove handlers for the removed items. 
                foreach (ExTextComment itm in e.OldItems)
                {
                    itm.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // It's a new item, add handler. 
                foreach (ExTextComment itm in e.NewItems)
                {
                    itm.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                }
            }
        }

        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name tells EndEditing whether to copy the label or the value back into
            // rli.
            EndEditing((ExTextComment)sender, e.PropertyName);
        }

        private void editingControl_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Add text comments from template
        /// </summary>
        private void btnAddCommentsFromTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Same merge as AddCommentsFromTemplate: for each IR image, template comments whose
            // label is not already present are appended to that IR.
            for (int index = 0; index < rli.IRCount; index++)
            {
                // If template has text comments, empty the default ones (= Label and Value)
                if (rli.TextCommentsFromTemplate[index].Count > 0)
                {
                    // Drops a lone default-label entry first, so the merged list does not keep the
                    // placeholder next to real template comments.
                    RemoveDefaultTextComments(index);
                }

                // Compare existing comments with ones from template
                foreach (TextComment txtCommentTemplate in rli.TextCommentsFromTemplate[index])
                {
                    bool foundComment = false;
                    // Matching is by exact, case-sensitive label; a template comment whose label
                    // already exists is skipped even if its value differs.
                    foreach (TextComment txtComment in rli.TextComments[index])
                    {
                        if (txtCommentTemplate.CommentLabel == txtComment.CommentLabel)
                        {
                            foundComment = true;
                            break;
                        }
                    }
                    if (!foundComment)
                    {
                        TextComment txtCmt = new TextComment();
                        txtCmt.CommentLabel = txtCommentTemplate.CommentLabel;
                        txtCmt.CommentValue = txtCommentTemplate.CommentValue;
                        // GetFlatIndex(index + 1) is the position just past this IR's block. It is
                        // computed before rli.TextComments[index] grows, so the row lands at the
                        // end of that block. Example: with counts [2, 1] and index 0, the row is
                        // inserted at 2, and IR 0 then has 3.
                        editItem.Insert(GetFlatIndex(index + 1), new ExTextComment
                        {
                            ImageName = System.IO.Path.GetFileName(rli.ImageList[index].FileName),
                            CommentLabel = txtCmt.CommentLabel,
                            CommentValue = txtCmt.CommentValue
                        });
                        rli.TextComments[index].Add(txtCmt);
                        // Raised once per added comment, with the stored editPageIndex and
                        // editIRIndex rather than the loop's index.
                        if (TextCommentChanged != null)
                        TextCommentChanged(rli, new TextCommentChangedEventArgs(
                            editPageIndex, editIRIndex));
                    }
                }
            }
        }

        /// <summary>
        /// Play button clicked in voice comment list view
        /// </summary>
        private void btnPlayResume_Click(object sender, RoutedEventArgs e)
        {
            if (PlayVoiceComment != null)
            {
                // The voice list view receives the command as a plain string.
                PlayVoiceComment("Play");
            }
        }

        /// <summary>
        /// Pause button clicked in voice comment list view
        /// </summary>
        private void btnPause_Click(object sender, RoutedEventArgs e)
        {
            if (PlayVoiceComment != null)
            {
                PlayVoiceComment("Pause");
            }
        }

        /// <summary>
        /// Stop button clicked in voice comment list view
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            if (PlayVoiceComment != null)
            {
                PlayVoiceComment("Stop");
            }
        }

        /// <summary>
        /// Add/Delete button clicked in the text comment list view
        /// </summary>
        private void btnAddComment_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button carries its row's ExTextComment in CommandParameter and its
            // action, "Add" or "Delete", in Tag.
            Button btn = (Button)e.OriginalSource;
            ExTextComment data = (ExTextComment)btn.CommandParameter;
            int index = editItem.IndexOf(data);
            int commentIndex = 0;
            ExTextComment txtCmt = new ExTextComment();
            TextComment txt = new TextComment();
            // Turns the row's flat position into its IR index and its position within that IR's
            // list, which comes back through commentIndex.
            editIRIndex = GetIRIndex(index, ref commentIndex);

            if (btn.Tag.ToString() == "Add")
            {
                txtCmt.ImageName = data.ImageName;
                txt.CommentLabel = commentLabel;
                txtCmt.CommentLabel = commentLabel;
                txt.CommentValue = commentValue;
                txtCmt.CommentValue = commentValue;
                // The new default comment goes right after the clicked one in both structures, at
                // flat index + 1 and comment index + 1, keeping them aligned.
                editItem.Insert(index + 1, txtCmt);
                rli.TextComments[EditIRIndex].Insert(commentIndex + 1, txt);
            }
            else if (btn.Tag.ToString() == "Delete")
            {
                // If only one item is left, clear the values instead 
                if (rli.TextComments[editIRIndex].Count == 1)
                {
                    // Resetting to the defaults keeps every IR at one row or more, so its group
                    // stays visible in the grouped list.
                    editItem[index].CommentLabel = commentLabel;
                    editItem[index].CommentValue = commentValue;
                    rli.TextComments[editIRIndex][commentIndex].CommentLabel = commentLabel;
                    rli.TextComments[editIRIndex][commentIndex].CommentValue = commentValue;
                }
                else
                {
                    // Removed from both structures at matching positions, so later GetIRIndex
                    // results stay correct.
                    editItem.RemoveAt(index);
                    rli.TextComments[editIRIndex].RemoveAt(commentIndex);
                }
            }

            // Raised whatever the Tag held, even if neither branch ran.
            if (TextCommentChanged != null)
                TextCommentChanged(rli, new TextCommentChangedEventArgs(
                    editPageIndex, editIRIndex));
        }

        /// <summary>
        /// Add grouping to a view
        /// </summary>
        private void AddGrouping()
        {
            if (lbTextComments.ItemsSource == null)
                return;

            // Grouping the default view by ImageName works because each IR's rows sit together in
            // editItem.
            groupView = (CollectionView)CollectionViewSource.GetDefaultView(lbTextComments.ItemsSource);
            PropertyGroupDescription groupDescrip = new PropertyGroupDescription("ImageName");
            groupView.GroupDescriptions.Add(groupDescrip);
        }

        /// <summary>
        /// Get IR filenames
        /// </summary>
        /// <returns>Array of IR filenames</returns>
        private string[] GetIRFileNames()
        {
            // Returns the file-name part of each path in rli.IRFilenames, in the same order.
            string[] irFileNames = new string[rli.IRFilenames.Count()];
            int index = 0;
            foreach (var item in rli.IRFilenames)
            {
                irFileNames[index] = Path.GetFileName(item);
                index++;
            }
            return irFileNames;
        }

        /// <summary>
        /// Remove text comment "Label" and "Value"
        /// </summary>
        private void RemoveDefaultTextComments(int i)
        {
            string defaultLabel = ReportResourceManager.GetResourceString("STRING_LABEL");
            // Acts only on an IR with exactly one comment. That rli entry is cleared if its label
            // equals the default label, ignoring case, and the row at the start of the IR's block
            // is removed if its label matches too.
            if (rli.TextComments[i].Count == 1)
            {
                if (string.Compare(rli.TextComments[i][0].CommentLabel, defaultLabel, true) == 0)
                {
                    rli.TextComments[i].Clear();
                }
                // GetFlatIndex(i) sums only earlier IRs' counts, so clearing IR i above does not
                // move this position.
                if (string.Compare(editItem.ElementAt(GetFlatIndex(i)).CommentLabel, defaultLabel, true) == 0)
                {
                    editItem.RemoveAt(GetFlatIndex(i));
                }
            }
        }

        /// <summary>
        /// End text comment editing
        /// </summary>
        private void EndEditing(ExTextComment txtCmt, string propertyName)
        {
            int commentIndex = 0;
            // Finds the flat position of the edited row; GetIRIndex then gives its IR and its
            // position in that IR's list.
            commentIndex = editItem.IndexOf(txtCmt);
            int index = 0;
            editIRIndex = GetIRIndex(commentIndex, ref index);

            // Changes to any other property are not copied, but the event below is still raised.
            if (propertyName == "CommentLabel")
            {
                rli.TextComments[editIRIndex][index].CommentLabel = txtCmt.CommentLabel;
            }
            else if (propertyName == "CommentValue")
            {
                rli.TextComments[editIRIndex][index].CommentValue = txtCmt.CommentValue;
            }

            if (TextCommentChanged != null)
                TextCommentChanged(rli, new TextCommentChangedEventArgs(
                    editPageIndex, editIRIndex));
        }

        /// <summary>
        /// Gets the index of the IR image in the selected item 
        /// </summary>
        /// <param name="insertIndex">The index of the 'selected' text comment in whole list</param>
        /// <returns></returns>
        private int GetIRIndex(int insertIndex, ref int commentInsertIndex)
        {
            // Subtracts each IR's count from the flat index until it falls inside one. Example:
            // counts [2, 3] and flat index 3: 3 is not below 2, leaving 1, and 1 < 3 returns IR 1
            // with comment position 1. An index past the end returns 0, with the last remainder
            // left in commentInsertIndex.
            int total = rli.TextComments.Count();
            for (int i = 0; i < total; i++)
            {
                int count = rli.TextComments[i].Count;
                if (insertIndex < count)
                {
                    commentInsertIndex = insertIndex;
                    return i;
                }
                else
                {
                    insertIndex = insertIndex - count;
                    commentInsertIndex = insertIndex;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets the position in the flat list of the first comment of the given IR image
        /// </summary>
        private int GetFlatIndex(int irIndex)
        {
            // Sums the comment counts of all IRs before irIndex; with counts [2, 3, 1],
            // GetFlatIndex(2) is 5.
            int flatIndex = 0;
            for (int i = 0; i < irIndex; i++)
                flatIndex += rli.TextComments[i].Count;
            return flatIndex;
        }

        /// <summary>
        /// Load resource strings
        /// </summary>
        private void LoadResourceStrings()
        {
            commentLabel = ReportResourceManager.GetResourceString("STRING_LABEL");
            commentValue = ReportResourceManager.GetResourceString("STRING_VALUE");

            tbTextComments.Text = ReportResourceManager.GetResourceString("TAB_TEXTCOMMENTS");
            tbVoiceComments.Text = ReportResourceManager.GetResourceString("STRING_VOICECOMMENT");
            btnAddCommentsFromTemplate.ToolTip = ReportResourceManager.GetResourceString("BUTTON_ADD_TEXTCOMMENT_FROM_TEMPLATE");
        }

        /// <summary>
        /// Set the content of the control for selected thumbnail
        /// </summary>
        /// <param name="item"></param>
        public void FillTextComments(ReportListViewItem item)
        {
            // Rebuilds the flat list from scratch, adding each IR's comments together and in
            // order, the layout that GetIRIndex and GetFlatIndex rely on.
            editItem.Clear();
            rli = item;
            for (int i = 0; i < rli.TextComments.Count(); i++)
            {
                string fileName = Path.GetFileName(rli.GetIrImage(i));
                foreach (var txt in rli.TextComments[i])
                {
                    editItem.Add(new ExTextComment
                    {
                        ImageName = fileName,
                        CommentLabel = txt.CommentLabel,
                        CommentValue = txt.CommentValue
                    });
                }
                // Add default label and empty value, if none exist
                if ((rli.TextComments[i].Count == 0) && (fileName != string.Empty))
                {
                    editItem.Add(new ExTextComment
                    {
                        ImageName = fileName,
                        CommentLabel = commentLabel,
                        CommentValue = commentValue
                    });
                    rli.TextComments[i].Add(new TextComment
                    {
                        CommentLabel = commentLabel,
                        CommentValue = commentValue
                    });
                }
            }
        }

        /// <summary>
        /// Initializes selected editItem list
        /// </summary>
        public void InitTextComments()
        {
            // The button and edit handlers all read rli, so FillTextComments has to set it again
            // before they run.
            rli = null;
            editItem.Clear(); 
        }

        /// <summary>
        /// Add text comments from template
        /// </summary>
        public void AddCommentsFromTemplate()
        {
            // Same merge as the template button handler, callable from outside the control.
            for (int index = 0; index < rli.IRCount; index++)
            {
                // If template has text comments, empty the default ones (= Label and Value)
                if (rli.TextCommentsFromTemplate[index].Count > 0)
                {
                    RemoveDefaultTextComments(index);
                }

                // Compare existing comments with ones from template
                foreach (TextComment txtCommentTemplate in rli.TextCommentsFromTemplate[index])
                {
                    bool foundComment = false;
                    foreach (TextComment txtComment in rli.TextComments[index])
                    {
                        if (txtCommentTemplate.CommentLabel == txtComment.CommentLabel)
                        {
                            foundComment = true;
                            break;
                        }
                    }
                    if (!foundComment)
                    {
                        TextComment txtCmt = new TextComment();
                        txtCmt.CommentLabel = txtCommentTemplate.CommentLabel;
                        txtCmt.CommentValue = txtCommentTemplate.CommentValue;
                        // Inserted before rli grows, so the row lands at the end of this IR's
                        // block, as in the button handler.
                        editItem.Insert(GetFlatIndex(index + 1), new ExTextComment
                        {
                            ImageName = System.IO.Path.GetFileName(rli.ImageList[index].FileName),
                            CommentLabel = txtCmt.CommentLabel,
                            CommentValue = txtCmt.CommentValue
                        });
                        rli.TextComments[index].Add(txtCmt);
                        if (TextCommentChanged != null)
                            TextCommentChanged(rli, new TextCommentChangedEventArgs(
                                editPageIndex, editIRIndex));
                    }
                }
            }
        }
    }
}
