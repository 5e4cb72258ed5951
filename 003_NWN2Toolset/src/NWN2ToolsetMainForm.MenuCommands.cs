/*
 * Handles the main form's File, Edit, View and Help menu commands for the module being edited.
 * Export gathers the chosen exportables, their resources and same-repository dependencies, writes
 * each one to a temporary file and packs them into one ERF archive at a path the user picks.
 * Running the module saves first and may show a warning. It then starts a process from the
 * resource manager's base directory, with arguments built from the module name and the chosen
 * options. Edit commands go to the focused script editor, a default handler or a control
 * implementing IClipboardSupport, and undo and redo otherwise fall back to the global action
 * manager.
 */
namespace NWN2Toolset
{
  using System;
  using System.Diagnostics;
  using System.Windows.Forms;
  using System.Data;
  using System.IO;
  using System.Reflection;
  using ManagedElectron;
  using Crownwood.DotNetMagic.Common;
  using Crownwood.DotNetMagic.Controls;
  using Crownwood.DotNetMagic.Docking;
  using Crownwood.DotNetMagic.Forms;
  using NWN2Toolset.NWN2.Data.Campaign;
  using NWN2Toolset.NWN2.Data;
  using NWN2Toolset.NWN2.Dialogs;
  using NWN2Toolset.NWN2.IO;
  using NWN2Toolset.NWN2.UI;
  using NWN2Toolset.NWN2.Views;
  using NWN2Toolset.Plugins;
  using OEIShared.Actions;
  using OEIShared.IO.ERF;
  using OEIShared.IO.TwoDA;
  using OEIShared.Utils;
  using OEIShared.IO;
  using OEIShared.UI;
  using VisualHint.SmartPropertyGrid;
  using OEILocalization;
  using QWhale;
  using QWhale.Editor;
  using TD.SandBar;
  using Demeanor;

  public partial class NWN2ToolsetMainForm : Form
  {
    // Action event handlers
    private void FileExportModule_Click(object sender, EventArgs e)
    {
      // The export dialog picks the exportables, and only after OK is a destination file asked
      // for; cancelling either dialog exports nothing.
      NWN2ExportDialog dialog = new NWN2ExportDialog();

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        SaveFileDialog saveDialog = new SaveFileDialog();
        saveDialog.Filter = StringEncryptor.ᐁ("ᒮᓗᓌᓊᓙᓜᓞᓕᓊᓝᓎᓍᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓏᓒᓕᓎᓜᒉᒑᒓᒗᓎᓛᓏᒒᓥᒓᒗᓎᓛᓏ");
        if (saveDialog.ShowDialog() == DialogResult.OK)
        {
          // Collects the resources to pack and keeps each entry once, even when several
          // exportables share it.
          ResourceEntryCollection prevResults = new ResourceEntryCollection();

          // Starts as Unknown and is handed from one viewer's SaveContents call to the next, so
          // each call receives the result returned by the previous one.
          OEIMessageBoxResult msgResults = OEIMessageBoxResult.Unknown;
          foreach (INWN2Exportable module in dialog.Exportables)
          {
            // An exportable that is open in a viewer has the viewer's contents saved before its
            // resources are read for the archive.
            NWN2Toolset.NWN2.Views.INWN2Viewer viewer = GetViewerForResource( module );
            if ( viewer != null )
            {
              msgResults = viewer.SaveContents( false, msgResults );
            }
            // Blueprints are serialized ahead of the GetResourcesToExport call below.
            if (module is NWN2Toolset.NWN2.Data.Blueprints.INWN2Blueprint) 
            {
              (module as NWN2Toolset.NWN2.Data.Blueprints.INWN2Blueprint).OEISerialize();
            }
            foreach (IResourceEntry entry in module.GetResourcesToExport())
            {
              if (!prevResults.Contains(entry))
              {
                prevResults.Add(entry);
              }
            }
            // Demand loads an unloaded stub so its dependencies can be listed, and wasLoaded
            // records whether it must be released again afterwards. This leaves the stub's loaded
            // state as it was before the export.
            OEIShared.Utils.IStubEditable stub = module as OEIShared.Utils.IStubEditable;
            bool wasLoaded = false;
            if (stub != null)
            {
              wasLoaded = stub.Loaded;
              if (!wasLoaded)
              {
                stub.Demand();
              }
            }
            foreach (IResourceEntry entry in module.GetResourceDependencies())
            {
              // Only dependencies stored in the current module's repository are added;
              // dependencies held in other repositories are left out of the archive.
              if (entry.Repository == this.Module.Repository && !prevResults.Contains(entry))
              {
                prevResults.Add(entry);
              }
            }
            if (stub != null && !wasLoaded)
            {
              stub.Release();
            }
          }

          // Each resource is written into the system temp folder under its FullName and then
          // referenced from the archive by that disk path.
          string tempPath = Path.GetTempPath();
          ERFFile exportERF = new ERFFile();
          {
            try
            {
              // Holds only temp files that were written without an exception, so the cleanup loop
              // deletes exactly those.
              System.Collections.Specialized.StringCollection filesToRemove = new System.Collections.Specialized.StringCollection();
              foreach (IResourceEntry entry in prevResults)
              {
                try
                {
                  // A failure while reading or writing one entry shows a message with its name and
                  // the exception text. The loop then goes on to the next entry, which is not
                  // added to the archive.
                  System.IO.Stream s = entry.GetStream(false);
                  string filename = Path.Combine(tempPath, entry.FullName);
                  OEIShared.Utils.CommonUtils.WriteStreamToFile(s, filename);

                  filesToRemove.Add(filename);

                  OEIShared.IO.ERF.ERFResource res = new OEIShared.IO.ERF.ERFResource();
                  res.DiskFilename = filename;
                  exportERF.Resources.Add(res);
                }
                catch (Exception except)
                {
                  MessageBox.Show(String.Format(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓙᓘᓛᓝᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")), entry.FullName) + StringEncryptor.ᐁ("ᒉ") + Environment.NewLine + except.ToString());
                }
                finally
                {
                  // Release runs in finally, so every entry is released whether or not its write
                  // succeeded.
                  entry.Release();
                }
              }
              // Now create the erf file.
              exportERF.Save(saveDialog.FileName);
              // Deletion comes after Save because each ERFResource holds only its DiskFilename. A
              // file that cannot be deleted is reported, and the remaining files are still tried.
              foreach (string file in filesToRemove)
              {
                try
                {
                  File.Delete(file);
                }
                catch (Exception except)
                {
                  MessageBox.Show(String.Format(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓙᓘᓛᓝᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᒛ")), file) + Environment.NewLine + except.ToString());
                }
              }
            }
            finally
            {
              // Disposing in finally releases the archive even when Save throws; that exception
              // still propagates out of the handler.
              if (exportERF != null) { ((System.IDisposable)exportERF).Dispose(); }
            }
          }
        }
      }
    }

    private void FileRunModuleAdvanced_Click(object sender, EventArgs e)
    {
      // Passes an empty waypoint with every flag false, so RunModule adds no optional arguments
      // after the module name.
      this.RunModule(string.Empty, false, false, false);
    }

    /// <summary>
    /// Actually runs the module and passes any parameters the the game.
    /// </summary>
    public void RunModule(string sWaypointName, bool bDisableOnClientEnter, bool bStartPaused, bool bStartInFreeCamera)
    {
      // When DoMenuFileSave returns false, nothing is launched.
      if (!DoMenuFileSave())
        return;

      // The warning dialog appears only while the BakeWarning preference is true. The checkbox
      // choice is stored before the answer is checked, so it sticks even when the user answers No.
      if (NWN2ToolsetPreferences.Instance.General.BakeWarning == true)
      {
        OEIMessageBox dialog = new OEIMessageBox();
        
        dialog.MessageText = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒫᓊᓔᓎᓀᓊᓛᓗᓒᓗᓐᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᒚ"));

        dialog.MessageBoxCaption = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ"));
        dialog.Buttons = OEIMessageBoxButtons.YesNo;
        dialog.CheckBox1.Visible = true;

        dialog.CheckBox1.Text = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒫᓊᓔᓎᓀᓊᓛᓗᓒᓗᓐᓈᒬᓑᓎᓌᓔᒫᓘᓡᒚ"));

        dialog.ShowDialog();
  
        // Make the decision to disable the warning.  If Checkbox1 is checked, it means do NOT give the user the warning.
        NWN2ToolsetPreferences.Instance.General.BakeWarning = !dialog.CheckBox1.Checked;

        // if the user HAS get a warning, then we need to see if the user cancelled
        if (dialog.Result == OEIMessageBoxResult.No)
          return;
      }


      // Both the executable path and the working directory come from the resource manager's base
      // directory.
      Process p = new Process();
      p.StartInfo.WorkingDirectory = ResourceManager.Instance.BaseDirectory;
      p.StartInfo.FileName = Path.Combine(ResourceManager.Instance.BaseDirectory, StringEncryptor.ᐁ("ᓗᓠᓗᒛ"));
      // Despite its name, sWaypointWord gathers every optional argument. The waypoint text and
      // name are added only when a name is given, then one flag text for each true option, in a
      // fixed order. Example: name "wp" with only bStartPaused true gives the waypoint text, "wp",
      // and then the paused flag text.
      string sWaypointWord = string.Empty;
      if (sWaypointName != string.Empty )
      {
        sWaypointWord = sWaypointWord + StringEncryptor.ᐁ("ᒉᒖᓠᓊᓢᓙᓘᓒᓗᓝᒉ") + sWaypointName;
      }
      if ( bDisableOnClientEnter  )
      {
        sWaypointWord += StringEncryptor.ᐁ("ᒉᒖᓍᓒᓜᓊᓋᓕᓎᓘᓗᓌᓕᓒᓎᓗᓝᓎᓗᓝᓎᓛ");
      }
      if ( bStartPaused )
      {
        sWaypointWord += StringEncryptor.ᐁ("ᒉᒖᓜᓝᓊᓛᓝᓙᓊᓞᓜᓎᓍ");
      }
      if ( bStartInFreeCamera )
      {
        sWaypointWord += StringEncryptor.ᐁ("ᒉᒖᓜᓝᓊᓛᓝᓒᓗᓏᓛᓎᓎᓌᓊᓖ");
      }

      // Directory-based modules get a different leading argument from other location types, and
      // the module name and optional arguments follow in both cases.
      if (Module.LocationType == ModuleLocationType.Directory)
      {
        p.StartInfo.Arguments = StringEncryptor.ᐁ("ᒖᓖᓘᓍᓞᓕᓎᓍᓒᓛᒉ") + m_Module.Name + sWaypointWord;
      }
      else
      {
        p.StartInfo.Arguments = StringEncryptor.ᐁ("ᒖᓖᓘᓍᓞᓕᓎᒉ") + m_Module.Name + sWaypointWord;
      }

      // A failed start is reported in a message box with the exception text instead of
      // propagating.
      try
      {
        p.Start();
      }
      catch(Exception e)
      {
        MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒻᓞᓗᒶᓘᓍᓞᓕᓎᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")) + e.ToString());
      }
    }

    private void FileVerifyAll_Click(object sender, EventArgs e)
    {
      // Attempts a save, then runs the Full verification type.
      DoMenuFileSave();

      this.RunVerification(NWN2ModuleVerificationType.Full);
    }

    private void FileExit_Click(object sender, EventArgs e)
    {
      // Exit goes ahead unless the user cancels or a requested save fails; answering No quits
      // without saving a dirty module.
      bool shouldExit = true;

      if (Module.Dirty)
      {
        DialogResult result = MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᓖᓎᓗᓞᒯᓒᓕᓎᒮᓡᓒᓝᓈᒬᓕᓒᓌᓔᓈᓌᒻᓎᓜᓞᓕᓝ")), RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
        if (result == DialogResult.Yes)
        {
          if (!DoMenuFileSave())
            shouldExit = false;
        }
        else if (result == DialogResult.Cancel)
        {
          shouldExit = false;
        }
      }

      if (shouldExit)
      {
        // Preferences are shut down with the docking manager before the application exits.
        NWN2ToolsetPreferences.Instance.Shutdown(App.m_DockingManager);
        Application.Exit();
      }
    }

    private void File_Popup(object sender, MenuPopupEventArgs e)
    {
      // Refreshes the close command's enabled state each time the File menu opens, so it matches
      // whether a tab is active.
      EnableDisableCommandsBasedOnViewer();
    }

    // Edit Menu
    private void EditUndo_Click(object sender, EventArgs e)
    {
        using (new OEIWaitCursor())
      {
          // With no active popup window, nothing happens. A script editor in the focus chain
          // undoes its own text and returns, leaving the global action history and property grids
          // untouched. Otherwise the action manager undoes, and all property grids are refreshed
          // so they show the reverted values.
          Control inputContext;
          Control c = this.GetActivePopupWindow();
          if (c == null)
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(SyntaxEdit) }))
          {
              SyntaxEdit syntaxEditor = inputContext as SyntaxEdit;
              if (syntaxEditor != null)
              {
                  syntaxEditor.Source.Undo();
              }
              return;
          }
          ActionManager.Manager.UndoAction();
          RefreshAllPropertyGrids();
      }
    }

    private void EditRedo_Click(object sender, EventArgs e)
    {
        using (new OEIWaitCursor())
      {
          // Routes redo the same way as undo: a focused script editor redoes its own text, and
          // everything else goes through the action manager followed by a property grid refresh.
          Control inputContext;
          Control c = this.GetActivePopupWindow();
          if (c == null)
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(SyntaxEdit) }))
          {
              SyntaxEdit syntaxEditor = inputContext as SyntaxEdit;
              if (syntaxEditor != null)
              {
                  syntaxEditor.Source.Redo();
              }
              return;
          }

          ActionManager.Manager.RedoAction();
          RefreshAllPropertyGrids();
      }
    }

    private void EditCut_Click(object sender, EventArgs e)
    {
      using (new OEIWaitCursor())
      {
          // Checks run in order: script editor first, then the default cut handler, then any
          // IClipboardSupport control in the focus chain. The first match handles the command, and
          // when none matches nothing is cut.
          Control inputContext;
          SyntaxEdit syntaxEditor;
          Control c = this.GetActivePopupWindow();
          if (c == null)
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(SyntaxEdit) }))
          {
              syntaxEditor = inputContext as SyntaxEdit;
              if (syntaxEditor != null)
              {
                  syntaxEditor.Selection.Cut();
              }
          }
          else if (CommonUtils.HandleDefaultCut(c))
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(IClipboardSupport) }))
          {
              IClipboardSupport cbs = inputContext as IClipboardSupport;
              cbs.Cut();
          }
      }
    }

    private void EditCopy_Click(object sender, EventArgs e)
    {
        // This should handle a complete hashover, looking for a control that implements our IClipboardSupport interface
        // If none is found, it will just do nothing
      using (new OEIWaitCursor())
      {
          // Copy uses the same order as cut: script editor selection, then the default copy
          // handler, then an IClipboardSupport control.
          Control inputContext;
          SyntaxEdit syntaxEditor;
          Control c = this.GetActivePopupWindow();
          if (c == null)
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(SyntaxEdit) }))
          {
              syntaxEditor = inputContext as SyntaxEdit;
              if (syntaxEditor != null)
              {
                  syntaxEditor.Selection.Copy();
              }
          }
          else if (CommonUtils.HandleDefaultCopy(c))
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(IClipboardSupport) }))
          {
              IClipboardSupport cbs = inputContext as IClipboardSupport;
              cbs.Copy();
          }
      }
    }

    private void EditPaste_Click(object sender, EventArgs e)
    {
      using (new OEIWaitCursor())
      {
          // Paste uses the same order as cut and copy, so a focused script editor takes the paste
          // before any other handler.
          Control inputContext;
          SyntaxEdit syntaxEditor;
          Control c = this.GetActivePopupWindow();
          if (c == null)
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(SyntaxEdit) }))
          {
              syntaxEditor = inputContext as SyntaxEdit;
              if (syntaxEditor != null)
              {
                  syntaxEditor.Selection.Paste();
              }
          }
          else if (CommonUtils.HandleDefaultPaste(c))
          {
              return;
          }
          else if (CommonUtils.DoesFocusChainContainTypes(c, out inputContext, new Type[] { typeof(IClipboardSupport) }))
          {
              IClipboardSupport cbs = inputContext as IClipboardSupport;
              cbs.Paste();
          }
      }
    }

    private void EditModuleProperties_Click(object sender, EventArgs e)
    {
      // Opens a property panel whose only edited object is the module's ModuleInfo.
      CreateNewPropertyPanel(new Object[] {m_Module.ModuleInfo}, Module, false, (StringEncryptor.ᐁ("ᒶᓘᓍᓞᓕᓎᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ")));
    }

    private void Edit_Popup(object sender, MenuPopupEventArgs e)
    {
      // Updates cut, copy, paste, undo and redo each time the Edit menu opens.
      UpdateCutCopyPasteUndoRedo();
    }

    // View Menu
    private void ViewModuleJournal_Click(object sender, EventArgs e)
    {
      ShowResource(m_Module.Journal);
    }

    private void ViewCampaignJournal_Click(object sender, EventArgs e)
    {
      // Shows the journal of the active campaign rather than the module's own journal.
      ShowResource(NWN2CampaignManager.Instance.ActiveCampaign.Journal);
    }

    private void ViewFactionData_Click(object sender, EventArgs e)
    {
      ShowResource(m_Module.FactionData);
    }

    private void ViewTwoDADisplay_Click(object sender, EventArgs e)
    {
      NWN2Toolset.NWN2.Dialogs.NWN2Pick2DADialog dialog = new NWN2Pick2DADialog();

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        // The chosen item's ResRef is looked up through TwoDAManager, and the table it returns is
        // shown.
        ShowResource(TwoDAManager.Instance.Get(dialog.SelectedItem.ResRef));
      }
    }

    private void ViewOptions_Click(object sender, EventArgs e)
    {
      NWN2OptionsDialog dialog = new NWN2OptionsDialog();

      // A serialization clone taken before the dialog opens is the restore point. OK keeps
      // whatever changed, and any other result swaps the clone in as Instance, discarding changes
      // made while the dialog was open.
      NWN2ToolsetPreferences toRestore = CommonUtils.SerializationClone(NWN2ToolsetPreferences.Instance) as NWN2ToolsetPreferences;

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        return;
      }
    
      NWN2ToolsetPreferences.Instance = toRestore;
    }

    private void ViewToolBars_Click(object sender, EventArgs e)
    {
      this.MainToolbar.Show();
    }

    private void ViewToolBars_Popup(object sender, MenuPopupEventArgs e)
    {
      // Every item is cleared first, so at most one remains checked after the switch.
      this.viewSubMenu2Item1.Checked = false;
      this.viewSubMenu2Item2.Checked = false;
      this.viewSubMenu2Item3.Checked = false;
      this.viewSubMenu2Item4.Checked = false;
      this.viewSubMenu2Item5.Checked = false;
      this.viewSubMenu2Item6.Checked = false;
      this.viewSubMenu2Item7.Checked = false;
      this.viewSubMenu2Item8.Checked = false;

      // Several modes share one item: select, move and camera select map to item 1, the two paint
      // modes to item 2, and terrain select and move to item 3. A mode that is not listed leaves
      // every item unchecked.
      switch (NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode)
      {
      case MouseMode.SelectObjects:
      case MouseMode.MoveObjects:
      case MouseMode.SelectCameras:
                this.viewSubMenu2Item1.Checked = true;
                break;
      case MouseMode.PaintObjects:
      case MouseMode.PaintPolygon:
                this.viewSubMenu2Item2.Checked = true;
                break;
      case MouseMode.SelectTerrain:
      case MouseMode.MoveTerrain:
                this.viewSubMenu2Item3.Checked = true;
                break;
      case MouseMode.PaintTerrain:
                this.viewSubMenu2Item4.Checked = true;
                break;
      case MouseMode.SelectTiles:
                this.viewSubMenu2Item5.Checked = true;
                break;
      case MouseMode.SetStartLocation:
                this.viewSubMenu2Item6.Checked = true;
                break;
      case MouseMode.PaintSpawnPoint:
                this.viewSubMenu2Item7.Checked = true;
                break;
      case MouseMode.CreateTransition:
                this.viewSubMenu2Item8.Checked = true;
                break;
      }
    }

    /// <summary>
    /// Most items set the area viewer's static MouseMode directly, but item 2 delegates to
    /// UpdateGhostObjectAndMouseMode. A sender that matches no item changes nothing.
    /// </summary>
    private void MouseMode_Click(object sender, EventArgs e)
    {
      if (sender == viewSubMenu2Item1)
      {
        // Item 1 sets SelectObjects even when the popup showed it checked for a move or camera
        // mode.
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.SelectObjects;
      }
      else if (sender == viewSubMenu2Item2)
      {
        this.UpdateGhostObjectAndMouseMode();
      }
      else if (sender == viewSubMenu2Item3)
      {
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.SelectTerrain;
      }
      else if (sender == viewSubMenu2Item4)
      {
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.PaintTerrain;
      }
      else if (sender == viewSubMenu2Item5)
      {
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.SelectTiles;
      }
      else if (sender == viewSubMenu2Item6)
      {
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.SetStartLocation;
      }
      else if (sender == viewSubMenu2Item7)
      {
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.PaintSpawnPoint;
      }
      else if (sender == viewSubMenu2Item8)
      {
        NWN2Toolset.NWN2.Views.NWN2AreaViewer.MouseMode = NWN2Toolset.NWN2.Views.MouseMode.CreateTransition;
      }
    }

    private void ViewModuleProcessorManager_Click(object sender, EventArgs e)
    {
      NWN2ProcessorDialog dialog = new NWN2ProcessorDialog();
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        // set up the process counter
        NWN2PluginCollection plugins = dialog.ProcessorsToRun;
        // pluginHits[i] counts how many resources plugin i reported as processed, indexed in step
        // with plugins.
        int[] pluginHits = new int[plugins.Count];

        foreach (INWN2Exportable res in dialog.ResourcesToProcess)
        {
          // Every resource is passed to each plugin in order. Entries that are not
          // INWN2ProcessorPlugin are skipped but still listed in the summary with a count of zero.
          // Example: three resources and a plugin returning true for two of them gives that plugin
          // a count of 2.
          for (int i = 0; i < plugins.Count; i++)
          {
            INWN2ProcessorPlugin p = plugins[i] as INWN2ProcessorPlugin;
            if (p != null)
            {
              if (p.Process(res))
              { 
                pluginHits[i]++;
              }
            }
          }
        }

        // Notify the user of some stuff
        string sMessage = OEILocalization.RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᓖᓎᓗᓞᒹᓕᓞᓐᓒᓗᓜᒹᓛᓘᓌᓎᓜᓜᓈᒪᓌᓝᓒᓟᓊᓝᓎᓈᓜᒻᓎᓜᓞᓕᓝᓜ"))
                          + Environment.NewLine;
  
        for (int i = 0; i < plugins.Count; i++)
        {
          // Each plugin adds its DisplayName, a separator and its hit count to the message.
          sMessage += plugins[i].DisplayName + StringEncryptor.ᐁ("ᒣᒉ") + pluginHits[i].ToString();
        }
        MessageBox.Show(sMessage, OEILocalization.RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }
    #region Help Menu Event Handlers
    private void HelpHomePage_Click(object sender, EventArgs e)
    {
      // The page is opened through the shell only if the file exists under the base directory;
      // otherwise the command does nothing.
      System.IO.FileInfo toolsetHelp = new System.IO.FileInfo(System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, StringEncryptor.ᐁ("ᒭᓘᓌᓞᓖᓎᓗᓝᓊᓝᓒᓘᓗᓅᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒱᓎᓕᓙᒗᓑᓝᓖᓕ")));
      if (toolsetHelp.Exists)
      {
        System.Diagnostics.Process.Start(toolsetHelp.FullName);
      }
    }
    private void HelpToolsetDocs_Click(object sender, EventArgs e)
    {
      // Opens the toolset help file found under the base directory.
      Help.ShowHelp(this, System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, StringEncryptor.ᐁ("ᓗᓠᓝᓘᓘᓕᓜᓎᓝᒗᓌᓑᓖ")));
    }
    private void HelpAbout_Click(object sender, EventArgs e)
    {
      NWN2Toolset.NWN2.UI.NWN2AboutDialog about = new NWN2Toolset.NWN2.UI.NWN2AboutDialog();
      about.ShowDialog(this);
    }

    private void HelpScriptInContextHelp_Click(object sender, EventArgs e)
    {
      // In a script viewer, the selected text becomes the keyword for the help index lookup. For
      // any other viewer, the help file opens without a keyword.
      NWN2Toolset.NWN2.Views.NWN2ScriptViewer compileDoc = GetActiveViewer() as NWN2Toolset.NWN2.Views.NWN2ScriptViewer;
      if (compileDoc != null)
      {
        string selText = compileDoc.Editor.Selection.SelectedText;
        // When the selection text equals the compared value, the word at the selection is selected
        // and its text used as the keyword instead.
        if (selText == StringEncryptor.ᐁ(""))
        {
          compileDoc.Editor.Selection.SelectWord();
          selText = compileDoc.Editor.Selection.SelectedText;
        }
        Help.ShowHelp(this, System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, StringEncryptor.ᐁ("ᓕᓎᓡᓒᓌᓘᓗᒗᓌᓑᓖ")), HelpNavigator.KeywordIndex, selText);
      }
      else
      {
        Help.ShowHelp(this, System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, StringEncryptor.ᐁ("ᓕᓎᓡᓒᓌᓘᓗᒗᓌᓑᓖ")));
      }
    }
    #endregion

    #region Command enabling/disabling methods
    /// <summary>
    /// Determines whether commands should be enabled/disabled based on the current viewer state.
    /// </summary>
    private void EnableDisableCommands()
    {
      // Refreshes the viewer-dependent commands first, then the clipboard, undo and redo commands.
      EnableDisableCommandsBasedOnViewer();
      EnableDisableCommandsBasedOnViewer();
      UpdateCutCopyPasteUndoRedo();
    }

    /// <summary>
    /// Enables the viewer command only while a document tab is active.
    /// </summary>
    private void EnableDisableCommandsBasedOnViewer()
    {
      // This can run before m_TabbedGroups exists, so it returns early and leaves closeMenu unchanged.
      if ( m_TabbedGroups == null )
      {
        return;
      }

      if ( m_TabbedGroups.ActiveTabPage != null )
      {
        closeMenu.Enabled = true;
        return;
      }

      closeMenu.Enabled = false;
    }
    #endregion
  }
}
