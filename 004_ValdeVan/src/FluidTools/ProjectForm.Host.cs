using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// The project window's commands that the main window of this version has no member for: renaming a page, a new
	/// page in the selected folder, copying a folder with its pages into a project.
	/// </summary>
	public partial class ProjectForm
	{
		/// <summary>Asks for a new title of the page and renames it.</summary>
		private void RenameCircuit(FTCircuit circ)
		{
			string title = LibraryWindow.AskName(this, SharedResources.TransProg("~MenuItemRenameFile"), circ.Title ?? "");
			if (string.IsNullOrEmpty(title) || title == circ.Title)
				return;
			FTProject prj = this.CurrentProject;
			if (!mainFrame.IsEditAllowed(prj, circ, true))
				return;
			FTTreeNode folder = prj != null && prj.RootFolder != null ? prj.RootFolder.FindFolder(circ) : null;
			circ.Title = folder != null ? prj.GetNextCircuitNumber(folder, title) : title;
			circ.SetChangedFlag();
			if (prj != null)
			{
				prj.Modified = true;
				mainFrame._f1d74_(prj);
			}
		}

		/// <summary>A new page in the selected folder (the project's root when none is selected), opened in a window.</summary>
		private void NewProjectCircuitFile(bool parts_list)
		{
			FTProject prj = this.CurrentProject;
			if (prj == null || !mainFrame.IsEditAllowed(prj, null, true))
				return;
			FTCircuit circ = mainFrame.AddCircuit(prj, this.CurrentFolder ?? prj.RootFolder);
			if (circ == null)
				return;
			prj.Modified = true;
			mainFrame._f1d74_(prj);
			mainFrame.ShowCircuitWindow(circ, -1, true);
		}

		/// <summary>
		/// Copies the pages of a folder and its subfolders into a folder of a project. new_to_old_ids gets, for each
		/// copied object, the ID of its original; new_comps gets the copied objects.
		/// </summary>
		private void CopyFolder(FTTreeNode folder, FTProject src_prj, FTProject dest_prj, FTTreeNode dest_folder, Dictionary<long, long> new_to_old_ids, HashSet<FTComponent> new_comps)
		{
			if (folder == null || dest_folder == null)
				return;
			if (folder.Circuits != null)
				foreach (FTCircuit circ in folder.Circuits.ToArray())
				{
					FTCircuit copy = mainFrame._f20cf_(circ, src_prj, dest_prj, true);
					if (copy == null || !mainFrame.AddCircuitToProject(copy, -1, dest_prj, dest_folder, false))
						continue;
					if (copy.Components != null && circ.Components != null)
						for (int i = 0; i < copy.Components.Count; i++)
						{
							if (new_comps != null)
								new_comps.Add(copy.Components[i]);
							if (new_to_old_ids != null && i < circ.Components.Count)
								new_to_old_ids[copy.Components[i].ID] = circ.Components[i].ID;
						}
				}
			if (folder.TreeNodes != null)
				foreach (FTTreeNode sub in folder.TreeNodes.ToArray())
				{
					FTTreeNode new_sub = mainFrame.NewFolder(dest_prj, dest_folder, sub.text, false);
					CopyFolder(sub, src_prj, dest_prj, new_sub, new_to_old_ids, new_comps);
				}
			dest_prj.Modified = true;
		}

		/// <summary>The designation of the object a reference object stands for.</summary>
		private static string AssociatedDesignation(FTComponent comp)
		{
			FTComponent owner = comp.attached_object as FTComponent;
			return owner != null ? owner.designation : null;
		}
	}
}
