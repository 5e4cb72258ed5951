/*
 * Creates, looks up, dissolves and exports groups of instances placed in areas, through one shared
 * manager object. The groups themselves live in each area's group collection. Grouping first
 * removes the instances from any group that already holds them and drops groups left empty.
 * Exporting writes a group to a prefab file and can register it as a prefab resource.
 */
using System;
using System.Collections.Generic;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using System.IO;
using OEIShared.IO.GFF;
using OEIShared.IO;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.Groups
{
	public class NWN2GroupManager
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public NWN2GroupManager()
		{
		}

		/// <summary>
		/// A single shared instance, although the public constructor lets callers create others.
		/// </summary>
		public static NWN2GroupManager Instance = new NWN2GroupManager();

		public NWN2Group CreateNewGroup()
		{
			NWN2Group group = new NWN2Group();
			group.GroupID = Guid.NewGuid();
			return group;
		}


		/// <summary>
		/// Returns the first group in the instance's area that contains it, or null when the
		/// instance has no area or no group contains it.
		/// </summary>
		public NWN2Group GetGroupThatContainsInstance(INWN2Instance cInstance)
		{
			if (cInstance.Area != null)
			{
				foreach (NWN2Group group in cInstance.Area.Groups)
				{
					if (group.GroupCollection.Contains(cInstance) == true)
					{
						return group;
					}
				}
			}
			return null;
		}

		public NWN2Group GroupInstances(NWN2InstanceCollection cCollection, string sName)
		{
			// Ungrouping first ensures that no instance is left in two groups. Any group emptied
			// by this step is removed from its area.
			UngroupInstances(cCollection);

			// The new group goes into the first instance's area, even if other instances belong
			// elsewhere. Returns null for an empty collection or when that instance has no area.
			if (cCollection.Count > 0 && cCollection[0].Area != null)
			{
				NWN2GroupCollection sameAreaGroups = cCollection[0].Area.Groups;
				NWN2Group group = CreateNewGroup();
				foreach (INWN2Instance instance in cCollection)
				{
					group.AddObjectToGroup(instance);
				}
				sameAreaGroups.Add(group);
				group.Name = sName;
				group.Tag = sName;
				return group;
			}

			return null;
		}

		public void UngroupInstances(NWN2InstanceCollection cCollection)
		{
			foreach (INWN2Instance instance in cCollection)
			{
				NWN2Group group = GetGroupThatContainsInstance(instance);
				if (group != null)
				{
					group.RemoveObjectFromGroup(instance);
					if (group.GroupCollection.Count <= 0)
					{
						instance.Area.Groups.Remove(group);
					}
				}
			}
		}

		public bool CheckIfAllInstancesAreInSameGroup(NWN2InstanceCollection cCollection)
		{
			if (cCollection.Count > 0 && cCollection[0] is INWN2SituatedInstance)
			{
				foreach (INWN2Instance inst in cCollection)
				{
					INWN2SituatedInstance sinst = inst as INWN2SituatedInstance;
					// The groups are compared by reference. The result is false when any item is
					// not a situated instance or has no group, and also when the collection is
					// empty.
					if (sinst == null || sinst.Group != (cCollection[0] as INWN2SituatedInstance).Group || sinst.Group == null)
					{
						return false;
					}
				}

				return true;
			}
			return false;
		}

		#region Exporting
		public void ExportGroup(NWN2Group cGroup)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.CheckPathExists = true;
			sfd.OverwritePrompt = true;
			sfd.Filter = "Prefab Files|*.prefab";
			sfd.FileName = cGroup.Name + ".prefab";
				
			// The dialog opens in a Prefabs folder under the resource base directory, which is
			// created if it is missing.
			string areadir = Path.Combine(ResourceManager.Instance.BaseDirectory, "Prefabs");
			if(Directory.Exists(areadir) ==false)
			{
				Directory.CreateDirectory(areadir);
			}
			sfd.InitialDirectory = areadir;

			if (sfd.ShowDialog() == DialogResult.OK)
			{
				GFFFile gff = new GFFFile();
				cGroup.SaveEverythingIntoGFFStruct(gff.TopLevelStruct, true);

				gff.Save(sfd.FileName);

				// After saving, each directory repository that already holds at least one prefab
				// gets a resource named after the file, and the group is added to the global
				// prefabs once for each such repository.
				foreach (IResourceRepository repository in ResourceManager.Instance.Repositories)
				{
					if (repository is DirectoryResourceRepository)
					{
						DirectoryResourceRepository repos = (repository as DirectoryResourceRepository);
						OEIShared.Utils.OEIGenericCollectionWithEvents<IResourceEntry> entries = repos.FindResourcesByType(OEIShared.Utils.BWResourceTypes.GetResourceType("prefab"));
						if (entries.Count != 0)
						{
							string newresref = System.IO.Path.GetFileNameWithoutExtension(sfd.FileName);
							// The group is renamed to the chosen file name, without its extension.
							cGroup.Name = newresref;
							cGroup.Resource = repository.CreateResource(new OEIShared.Utils.OEIResRef(newresref), OEIShared.Utils.BWResourceTypes.GetResourceType("prefab"));
							NWN2Toolset.NWN2.Data.Blueprints.NWN2GlobalBlueprintManager.Instance.Prefabs.Add(cGroup);
						}
					}
				}

			}
		}
		#endregion
	}
}
