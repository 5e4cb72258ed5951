/*
 * Runs a set of consistency checks on a toolset game resource container, such as a module, and
 * reports each problem it finds as an error or a warning through the verify output. Verify always
 * runs the basic entry-area check. Only for a full verification does it run the remaining tests,
 * one after another in a fixed order. The test methods generally catch their own exceptions and
 * report them, so one failing test does not stop the others. Areas and conversations are loaded
 * with Demand and unloaded with Release around each inspection. The only state shared between
 * calls is a per-pass cache of script parameter lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using TD.SandBar;
using OEILocalization;
using NWN2Toolset;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Journal;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Views;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;

namespace DefaultVerifier
{
  /// <summary>
  /// Verify plugin for the toolset host: Verify does all the work, while the lifecycle members do
  /// nothing and the name properties return localized strings.
  /// </summary>
  public class VerifierPlugin : INWN2VerifyPlugin
  {
    /// <summary>
    /// Maps a script resref value to the parameter list reported by the compiler; a null result is
    /// stored too, so a script whose parameters could not be read is not queried again in the same
    /// pass.
    /// </summary>
    private Dictionary<string, NWN2ScriptParameterCollection> m_cScriptParameterLookup = new Dictionary<string, NWN2ScriptParameterCollection>();
    
    public VerifierPlugin()
    {
    }

    public void Verify(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, NWN2ModuleVerificationType eType, INWN2VerifyOutput cOutput)
    {
      try
      {        
        // Runs for every verification type; TestStartLocationFull repeats this same check before
        // its deeper walkmesh test.
        TestStartLocation(cApp, cContainer, cOutput);

        // Each full-mode test adds its own results independently, so the output can hold entries
        // from several tests for one run.
        if(eType == NWN2ModuleVerificationType.Full)
        {
          TestZeroByteResources(cApp, cContainer, cOutput);
          TestStartLocationFull(cApp, cContainer, cOutput);
          TestTriggerEncounterData(cApp, cContainer, cOutput);
          TestCompileAllScripts(cApp, cContainer, cOutput);
          TestAllConversationNodeParameters(cApp, cContainer, cOutput);
          TestAllConversationJournalEntries(cApp, cContainer, cOutput);
          TestOrphanedCompiledScripts(cApp, cContainer, cOutput);
          TestJournalUniqueEntryIDs(cApp, cContainer, cOutput);
          TestValidSoundSet(cApp, cContainer, cOutput);
          TestValidInstanceLocation(cApp, cContainer, cOutput);
        }
      }
      catch(Exception e)      
      {
        // Reached only by exceptions that escape a test's own handler, for example from
        // TestValidInstanceLocation, which has none; the whole exception text becomes one error.
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_Verify_MessageBox"), e.ToString()));
      }
    }

    /// <summary>
    /// This will go through the nwm and check all the GFF resources and make sure the size of the
    /// file is not 0. If 0, complain about it.
    /// </summary>
    private void TestZeroByteResources(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        NWN2GameModule nwm = cContainer as NWN2GameModule;
        for (int i = 0; i < nwm.Repositories.Count; i++)
        {
          for (int j = 0; j < nwm.Repositories[i].Resources.Count; j++)
          {
            // Only GFF-type resources are opened and measured; every other resource type is
            // skipped.
            if (BWResourceTypes.IsResourceGFF(nwm.Repositories[i].Resources[j].ResourceType))
            {
              System.IO.Stream s = nwm.Repositories[i].Resources[j].GetStream(false);
              // A resource that yields no stream is reported the same way as one whose stream has
              // length zero.
              if (s == null || s.Length == 0)
              {
                cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestZeroByteGFFS_MessageBox"),
                  nwm.Repositories[i].Resources[j].FullName));
              }
              // Pairs the GetStream call above with Release for every GFF resource, whether or not
              // it was reported.
              nwm.Repositories[i].Resources[j].Release();
            }
          }
        }
      }
      catch (Exception e)
      {
        // Reuses the zero-byte message key, with the exception text filling the slot that normally
        // holds the resource name.
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestZeroByteGFFS_MessageBox"), e.ToString()));
      }
    }
    /// <summary>
    /// This function tests the start location for the module.
    /// </summary>
    private void TestStartLocation(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        NWN2GameModule nwm = cContainer as NWN2GameModule;
        // Containers that are not modules, such as campaigns, have no entry area to check and are
        // skipped without a result.
        if (nwm == null)
          return;

        // The entry area counts as missing in three cases: it is unset, its resref is empty, or it
        // is a missing-resource placeholder.
        if (nwm.ModuleInfo.EntryArea == null || nwm.ModuleInfo.EntryArea.ResRef.IsEmpty() || nwm.ModuleInfo.EntryArea is MissingResourceEntry)
        {
          cOutput.AddResult(NWN2VerifyOutputType.Error, RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox2"));
          return;
        }
      }
      catch(Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox"), e.ToString()));
      }
    }
    /// <summary>
    /// This function tests the start location for the module.
    /// </summary>
    private void TestStartLocationFull(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        NWN2GameModule nwm = cContainer as NWN2GameModule;
        if (nwm == null)
          return;

        if (nwm.ModuleInfo.EntryArea == null || nwm.ModuleInfo.EntryArea.ResRef.IsEmpty() || nwm.ModuleInfo.EntryArea is MissingResourceEntry)
        {
          cOutput.AddResult(NWN2VerifyOutputType.Error, RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox2"));
          return;
        }

        // A non-empty reference is not enough, so the ARE resource is looked up again through the
        // global resource manager; this reports an entry area that names an area file that cannot
        // be found.
        IResourceEntry entry = ResourceManager.Instance.GetEntry(nwm.ModuleInfo.EntryArea.ResRef, BWResourceTypes.GetResourceType("ARE"));
        if (entry == null || entry is MissingResourceEntry)
        {
          cOutput.AddResult(NWN2VerifyOutputType.Error, RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox2"));
          return;
        }

        // Builds an area object from the entry-area resource and attaches it to the application's
        // current module so it can be shown.
        NWN2GameArea area = new NWN2GameArea(nwm.ModuleInfo.EntryArea);
        area.Module = cApp.Module;
        // We have to show the area to make sure that the start position resources are good and valid.
        try
        {
          cApp.ShowResource(area);

          // Checks the start location of every open area viewer, not only the one just opened;
          // viewers without a start location are skipped.
          foreach (NWN2AreaViewer viewer in cApp.GetAllAreaViewers())
          {
            if (viewer.StartLocation != null &&
              !NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.IsValidWalkWalkmeshLocation(viewer.StartLocation))
            {
              cOutput.AddResult(NWN2VerifyOutputType.Error, RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox2"));
            }
          }
        }
        catch (Exception)
        {
          // Any failure while showing the area or testing the walkmesh is reported with the plain
          // start-location message, without the exception text that the outer handler adds.
          cOutput.AddResult(NWN2VerifyOutputType.Error, RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox2"));
          return;
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestStartLocation_MessageBox"), e.ToString()));
      }

    }

    /// <summary>
    /// Reports journal entries whose ID repeats an earlier entry in the same category; the same ID
    /// in two different categories is accepted.
    /// </summary>
    private void TestJournalUniqueEntryIDs(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        NWN2GameModule nwn2Module = cContainer as NWN2GameModule;
        if (nwn2Module == null || nwn2Module.Journal == null)
          return;

        System.Collections.ArrayList m_aEntryIDs = new System.Collections.ArrayList();

        // For every category in the journal, make sure that no entry ID is used twice
        foreach (NWN2JournalCategory cCategory in nwn2Module.Journal.Categories)
        {
          // The list of seen IDs is reset per category, because uniqueness is only required within
          // a category.
          m_aEntryIDs.Clear();
          foreach (NWN2JournalEntry cEntry in cCategory.Entries)
          {
            bool bFound = false;
            // Linear scan of the IDs seen so far; for entry IDs 10, 20, 10 the third entry is
            // reported, and only 10 and 20 are stored.
            foreach (uint id in m_aEntryIDs)
            {
              if (id == cEntry.ID)
              {
                bFound = true;
                break;
              }
            }
            if (bFound)
            {
              // A duplicate is never added to the list again, so three entries sharing one ID
              // produce two reports, each showing the ID and the entry text in the current
              // language.
              cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestJournalUniqueEntryIDs_MessageBox"), cEntry.ID.ToString(), cEntry.Text[BWLanguages.CurrentLanguage]));
            }
            else
            {
              m_aEntryIDs.Add(cEntry.ID);
            }
          }
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestJournalUniqueEntryIDs_MessageBox2"), e.ToString()));
      }
    }

    /// <summary>
    /// This method goes through every trigger and encounter and makes sure its geometry is not empty.
    /// </summary>
    /// <param name="cApp"></param>
    /// <param name="cContainer"></param>
    /// <param name="cOutput"></param>
    private void TestTriggerEncounterData(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        // Make sure the resource repository is loaded for each area.
        foreach (NWN2GameArea cArea in cContainer.Areas.Values)
        {
          try
          {
            // Loads the area's contents so its triggers and encounters can be enumerated; the
            // finally block releases the area even if a check throws.
            cArea.Demand();
            // make sure all triggers have a valid geometry
            foreach (NWN2TriggerInstance cTrigger in cArea.Triggers)
            {
              // A region needs at least three points to enclose any space, so a trigger with zero,
              // one or two geometry points is reported.
              if (cTrigger.Geometry.Count < 3)
              {
                cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestTriggerEncounterData_MessageBox"),
                  cTrigger.LocalizedName[BWLanguages.CurrentLanguage], cTrigger.Name, cArea.Name));
              }
            }
            // make sure all encounters have a valid geometry
            foreach (NWN2EncounterInstance cEncounter in cArea.Encounters)
            {
              // Encounters use the same three-point minimum as triggers, but report with their own
              // message key.
              if (cEncounter.Geometry.Count < 3)
              {
                cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestTriggerEncounterData_MessageBox2"),
                 cEncounter.LocalizedName[BWLanguages.CurrentLanguage], cEncounter.Name, cArea.Name));
              }
            }
          }
          finally
          {
            cArea.Release();
          }
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestTriggerEncounterData_MessageBox3"), e.ToString()));
      }    
    }
    /// <summary>
    /// This goes through the container's compiled scripts and debug files and warns
    /// about every one that has no matching nss resource.
    /// </summary>
    private void TestOrphanedCompiledScripts(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        // Source scripts (NSS), compiled scripts (NCS) and debug data (NDB) are each fetched as a
        // separate list from the container's own repository.
        ushort nType = BWResourceTypes.GetResourceType("NSS");
        ushort nType2 = BWResourceTypes.GetResourceType("NCS");
        ushort nType3 = BWResourceTypes.GetResourceType("NDB");

        OEIGenericCollectionWithEvents<IResourceEntry> cNSSResources = cContainer.Repository.FindResourcesByType(nType);
        OEIGenericCollectionWithEvents<IResourceEntry> cNCSResources = cContainer.Repository.FindResourcesByType(nType2);
        OEIGenericCollectionWithEvents<IResourceEntry> cNDBResources = cContainer.Repository.FindResourcesByType(nType3);

        // Each compiled script is matched to a source only by resref, with a nested scan; a
        // compiled foo with no source foo gives one warning.
        foreach (IResourceEntry cNCSEntry in cNCSResources)
        {
          bool bFound = false;
          foreach (IResourceEntry cNSSEntry in cNSSResources)
          {
            if (cNSSEntry.ResRef.Equals(cNCSEntry.ResRef))
            {
              bFound = true;
              break;
            }
          }

          if (bFound == false)
          {
            cOutput.AddResult(NWN2VerifyOutputType.Warning, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestOrphanedCompiledScripts_MessageBox"), cNCSEntry.FullName));
          }
        }

        // Debug files are matched against the source list in the same way, with their own warning
        // message.
        foreach (IResourceEntry cNDBEntry in cNDBResources)
        {
          bool bFound = false;
          foreach (IResourceEntry cNSSEntry in cNSSResources)
          {
            if (cNSSEntry.ResRef.Equals(cNDBEntry.ResRef))
            {
              bFound = true;
              break;
            }
          }

          if (bFound == false)
          {
            cOutput.AddResult(NWN2VerifyOutputType.Warning, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestOrphanedCompiledScripts_MessageBox2"), cNDBEntry.FullName));
          }
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestOrphanedCompiledScripts_MessageBox3"), e.ToString()));
      }
    }

    private void TestMissingResources(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
    }

    private OEIGenericCollectionWithEvents<IResourceEntry> GetMissingResourcesFromObject(Object oObject)
    {
      OEIGenericCollectionWithEvents<IResourceEntry> entries = new OEIGenericCollectionWithEvents<IResourceEntry>();

      return entries;
    }

    /// <summary>
    /// This goes through the container's resource list and compiles every resource
    /// that has an nss extention. For any errors, it logs a (rather ugly) message 
    /// to the user in an output dialog.
    /// </summary>
    private void TestCompileAllScripts(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {     
      // Compile all the scripts now...
      try
      {
        foreach (NWN2GameScript cScript in cContainer.Scripts.Values)
        {          
          // Compiles each script into the container repository's directory; an empty returned
          // string means success, and any other text is the compiler output, which is appended to
          // the error message.
          string sResult = cApp.Compile(cScript.Name, cContainer.Repository.DirectoryName);
          if (sResult != "")
          {
            cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestCompileAllScripts_MessageBox"), cScript.Name) + sResult);
          }
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestCompileAllScripts_MessageBox2"), e.ToString()));
      }
    }

    private void TestAllConversationJournalEntries(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {        
        NWN2Journal cJournal = null;
        if (cApp.Module == null)
        {
          //This verifier won't work on a campaign
          return;
        }

        // The journal comes from the module's campaign when the campaign manager knows its
        // campaign ID, and otherwise from the module itself.
        NWN2Campaign cCampaign = NWN2CampaignManager.Instance[cApp.Module.ModuleInfo.CampaignID];
        if (cCampaign != null)
        {
          cJournal = cCampaign.Journal;
        }
        else
        {
          cJournal = cApp.Module.Journal;
        }

        // We are ready for some good fun!
        foreach (NWN2GameConversation cConv in cContainer.Conversations.Values)
        {
          // Loads the conversation so that all connectors, from every branch, can be gathered and
          // checked before it is released.
          cConv.Demand();
          NWN2ConversationConnectorCollection cAllConnectors = cConv.GetAllConnectors();
          // Only connectors with a non-empty quest tag reach the journal check.
          foreach (NWN2ConversationConnector cConnector in cAllConnectors)
          {
            //No sense in checking this
            if(cConnector.Quest.Quest != null && cConnector.Quest.Quest != String.Empty)
              TestConversationNodeJournalEntry(cJournal, cConv, cConnector, cOutput);
          }
          cConv.Release();
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestAllConversationJournalEntries_MessageBox"), e.ToString()));
      }
    }    

    /// <summary>
    /// Looks for a category whose tag matches the connector's quest tag, ignoring case, and then
    /// for an entry with the connector's entry ID. It warns either that the entry is missing from
    /// the category or that no such category exists.
    /// </summary>
    private void TestConversationNodeJournalEntry(NWN2Journal cJournal, NWN2GameConversation cConv, NWN2ConversationConnector cConnector, INWN2VerifyOutput cOutput)
    {      
      foreach (NWN2JournalCategory cCategory in cJournal.Categories)
      {
        // Tags are compared with case ignored; quest "q_main" matches category "Q_Main", and if
        // that category holds only entries 10 and 20, a connector asking for entry 30 gets the
        // no-entry warning.
        if (String.Compare(cCategory.Tag, cConnector.Quest.Quest, true) == 0)
        {
          foreach (NWN2JournalEntry cEntry in cCategory.Entries)
          {
            if (cEntry.ID == cConnector.Quest.Entry)
            {
              return;
            }
          }
          //We've gotten through all entries for this journal category and the entry was not found..
          cOutput.AddResult(NWN2VerifyOutputType.Warning, string.Format(RMManager.GetString(this.GetType(), "ES_TestConversationNodeJournalEntry_NoEntry"), cConv.Name, cConnector.Text[BWLanguages.CurrentLanguage], cConnector.Quest.Quest, cConnector.Quest.Entry));
          // The search stops at the first category whose tag matches, so later categories with the
          // same tag are never searched.
          return;
        }
      }
      //We've completed the foreach and no category was found
      cOutput.AddResult(NWN2VerifyOutputType.Warning, string.Format(RMManager.GetString(this.GetType(), "ES_TestConversationNodeJournalEntry_NoCategory"), cConv.Name, cConnector.Text[BWLanguages.CurrentLanguage], cConnector.Quest.Quest, cConnector.Quest.Entry));
    }    

    private void TestAllConversationNodeParameters(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        // Clearing the cache at the start and again at the end keeps parameter lists from one
        // verification run from being used in the next.
        m_cScriptParameterLookup.Clear();

        foreach (NWN2GameConversation cConv in cContainer.Conversations.Values)
        {
          cConv.Demand();
          NWN2ConversationConnectorCollection cAllConnectors = cConv.GetAllConnectors();
          foreach (NWN2ConversationConnector cConnector in cAllConnectors)
          {
            TestConversationNodeParameters(cConv, cConnector, cOutput);
          }
          cConv.Release();
        }
        m_cScriptParameterLookup.Clear();
      }
      catch (Exception e)
      {   
        cOutput.AddResult(NWN2VerifyOutputType.Error, string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestAllConversationNodeParameters_MessageBox"), e.ToString()));
      }
    }

    private void TestConversationNodeParameters(NWN2GameConversation cConv, NWN2ConversationConnector cConnector, INWN2VerifyOutput cOutput)
    {
      // Check the ACTION parameters
      foreach (NWN2ScriptFunctor cFunc in cConnector.Actions)
      {
        // Functors with no script, with a missing-resource placeholder, or with an empty resref
        // are skipped, since there are no declared parameters to compare.
        if (cFunc.Script != null && !(cFunc.Script is MissingResourceEntry) && !cFunc.Script.ResRef.IsEmpty())
        {
          NWN2ScriptParameterCollection cParameters = null;
          if (m_cScriptParameterLookup.ContainsKey(cFunc.Script.ResRef.Value))
          {          
            cParameters = m_cScriptParameterLookup[cFunc.Script.ResRef.Value];
          }
          else
          {
            // On a cache miss, asks the compiler for the script's declared parameters, using the
            // system temp directory, and caches the result even when it is null.
            cParameters = NWN2ToolsetMainForm.Compiler.GetParametersForScript(cFunc.Script.ResRef.Value, System.IO.Path.GetTempPath());
            m_cScriptParameterLookup.Add(cFunc.Script.ResRef.Value, cParameters);
          }
          // A null parameter list means the declaration could not be read, so the node's arguments
          // are not compared.
          if (cParameters != null)
          {
            TestConversationParameterCollection(cConv, cConnector, cFunc, cParameters, cOutput);
          }
        }
      }       
      // Check the CONDITION parameters
      foreach (NWN2ConditionalFunctor cFunc in cConnector.Conditions)
      {
        if (cFunc.Script != null && !(cFunc.Script is MissingResourceEntry) && !cFunc.Script.ResRef.IsEmpty())
        {
          NWN2ScriptParameterCollection cParameters = null;
          if (m_cScriptParameterLookup.ContainsKey(cFunc.Script.ResRef.Value))
          {
            cParameters = m_cScriptParameterLookup[cFunc.Script.ResRef.Value];
          }
          else
          {
            cParameters = NWN2ToolsetMainForm.Compiler.GetParametersForScript(cFunc.Script.ResRef.Value, System.IO.Path.GetTempPath());
            m_cScriptParameterLookup.Add(cFunc.Script.ResRef.Value, cParameters);
          }
          if (cParameters != null)
          {
            // Condition functors go to the same comparison as actions; this compiles because the
            // parameter type is the base NWN2ScriptFunctor.
            TestConversationParameterCollection(cConv, cConnector, cFunc, cParameters, cOutput);
          }
        }
      }
    }

    private void TestConversationParameterCollection(NWN2GameConversation cConv, NWN2ConversationConnector cConnector, NWN2ScriptFunctor cFunctor, NWN2ScriptParameterCollection cScriptParameters, INWN2VerifyOutput cOutput)
    {                      
      NWN2ScriptParameterCollection cParameters = cFunctor.Parameters;
        
      // Check parameter count
      if (cScriptParameters.Count != cParameters.Count)
      {
        string sResult = string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestConversationParameterCollection_sResult"), cConv.Name, cFunctor.Script.ResRef.Value, cParameters.Count, cScriptParameters.Count, cConnector.Line.Text);
        cOutput.AddResult(NWN2VerifyOutputType.Error, sResult);
      }

      // Compares types only up to the shorter of the two lists. With a script declaring (int,
      // string, float) and a node supplying (int, int), the node gets a count error and a type
      // error at position 2.
      for (int i = 0; i < cScriptParameters.Count; i++)
      {
        if (i >= cParameters.Count)
        {
          break;
        }

        if (cScriptParameters[i].ParameterType != cParameters[i].ParameterType)
        {
          // Positions in the message are 1-based, so index i is reported as i + 1.
          string sResult = string.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestConversationParameterCollection_sResult2"), (i + 1).ToString(), cConv.Name, cFunctor.Script.ResRef.Value, cParameters[i].ParameterType.ToString(), cScriptParameters[i].ParameterType.ToString());
          cOutput.AddResult(NWN2VerifyOutputType.Error, sResult);
        }
      }
    }

    private void TestValidSoundSet(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      try
      {
        // Creature blueprints are checked only when the container also acts as a blueprint set.
        INWN2BlueprintSet set = cContainer as INWN2BlueprintSet;
        if (set != null)
        {
          foreach (NWN2CreatureTemplate creature in set.Creatures)
          {
            // Warns when the creature's sound set value does not refer to a valid row.
            if (!creature.SoundSetFile.IsRowValid)
            {
              cOutput.AddResult(NWN2VerifyOutputType.Warning, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestValidSoundSet_MessageBox"),
                creature.Name));
            }
          }
        }

        foreach (NWN2GameArea area in cContainer.Areas.Values)
        {
          // Area creatures need the area loaded; the finally block releases it even when a check
          // throws.
          area.Demand();
          try
          {
            foreach (NWN2CreatureTemplate inst in area.Creatures)
            {
              if (!inst.SoundSetFile.IsRowValid)
              {
                cOutput.AddResult(NWN2VerifyOutputType.Warning, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestValidSoundSet_MessageBox2"),
                  inst.Name, area.Name));
              }
            }
          }

          finally
          {
            area.Release();
          }
        }
      }
      catch (Exception e)
      {
        cOutput.AddResult(NWN2VerifyOutputType.Error, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestValidSoundSet_MessageBox3"), e.ToString()));
      }
    }

    private void TestValidInstanceLocation(NWN2ToolsetMainForm cApp, INWN2GameResourceContainer cContainer, INWN2VerifyOutput cOutput)
    {
      
      if (cContainer.Areas.Count == 0) // Only support modules at this point
        return;

     

      foreach (NWN2GameArea area in cContainer.Areas.Values)
      {
        // Only creature instances are checked for placement.
        NWN2InstanceCollection collection = area.GetInstancesForObjectType(NWN2ObjectType.Creature);
        foreach (NWN2CreatureInstance inst in collection)
        {
          // Finds the display object for the instance and asks the net display manager whether it
          // stands on a walkable walkmesh location.
          if (!NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.IsValidWalkWalkmeshLocation(NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(inst)))
          {
            // The reported position shows X and Y only.
            string pos = "(" + inst.Position.X.ToString() + ", " + inst.Position.Y.ToString() + ")";
            cOutput.AddResult(NWN2VerifyOutputType.Warning, String.Format(RMManager.GetString(this.GetType(), "ES_VerifierPlugin_TestValidInstanceLocation_MessageBox"),
              inst.Name, pos, area.Name));
          }
        }
      }
    }

    /// <summary>
    /// The plugin has no preferences: the getter returns null and the setter ignores its value.
    /// </summary>
    public object Preferences
    {
      get
      {
        return null;
      }
      set    
      {
      }
    }

    #region INWN2Plugin Members

    /// <summary>
    /// Returns no menu item, so the plugin adds nothing to the toolset menus.
    /// </summary>
    public MenuButtonItem PluginMenuItem
    {
      get
      {
        return null;
      }
    }

    public string DisplayName
    {
      get
      {
        // DisplayName and MenuName return the same localized "PluginName" string.
        return RMManager.Instance[this.GetType()].GetString("PluginName");
      }
    }

    public string MenuName
    {
      get
      {
        return RMManager.Instance[this.GetType()].GetString("PluginName");
      }
    }

    /// <summary>
    /// Unload, Shutdown, Startup and Load are all no-ops, because the plugin keeps no resources
    /// outside a Verify call.
    /// </summary>
    public void Unload(INWN2PluginHost cHost)
    {
    }

    public void Shutdown(INWN2PluginHost cHost)
    {
    }

    #endregion

    #region IPlugin Members

    public string Name
    {
      get 
      {
        // Name is read from a different resource key than DisplayName and MenuName.
        return RMManager.GetString(this.GetType(),"ES_VerifierPlugin_Nam_MessageBox");
      }
    }

    public void Startup(INWN2PluginHost cHost)
    {
    }

    public void Load(INWN2PluginHost cHost)
    {
    }

    #endregion
  }  
}
