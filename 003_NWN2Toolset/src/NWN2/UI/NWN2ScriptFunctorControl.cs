/*
 * Edits an NWN2ScriptFunctor. A resource picker selects the script. A parameter control shows the
 * functor's parameters, labelled with names read from the script's text. Reloading parses that
 * text and collects every identifier inside functions named ONREMOVE or GETPARAMETERS as a
 * parameter name. The update button asks the toolset compiler for the script's parameter list and
 * reconciles the functor with it, asking the user before removals or type changes. User edits
 * raise FunctorChanged, while isIgnoringScriptChanged stops the control's own picker assignments
 * from counting as edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.UI;
using OEILocalization;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Data.Blueprints;
using QWhale.Syntax;
using System.Collections.Specialized;
using System.IO;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Summary description for NWN2ScriptFunctorControl.
	/// </summary>
	public class NWN2ScriptFunctorControl : System.Windows.Forms.UserControl
	{
		ResourceEntryUIControl rescUIc;
		private ScriptParameterControl scriptParamControl;
		private Button updateButton;

		private System.ComponentModel.Container components = null;
		private NWN2ScriptFunctor functor = null;

		EventHandler functorChangedEvent = null;
		/// <summary>
		/// Set once in OnLoad. Before that, assigning Functor only stores it, and OnLoad does the
		/// first reload.
		/// </summary>
		bool isLoading = false;
		/// <summary>
		/// True while reloadScript writes rescUIc.Resource, so rescUIc_ResourceChanged neither
		/// writes the script back into the functor nor raises FunctorChanged.
		/// </summary>
		bool isIgnoringScriptChanged = false;

		public NWN2ScriptFunctorControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ScriptFunctorControl));
			this.rescUIc = new OEIShared.UI.ResourceEntryUIControl();
			this.updateButton = new System.Windows.Forms.Button();
			this.scriptParamControl = new NWN2Toolset.NWN2.UI.ScriptParameterControl();
			this.SuspendLayout();
			// 
			// rescUIc
			// 
			resources.ApplyResources(this.rescUIc, "rescUIc");
			this.rescUIc.Name = "rescUIc";
			this.rescUIc.Resource = null;
			this.rescUIc.ResourceRestriction = ((OEIShared.IO.ResourceSearchRestriction)(((OEIShared.IO.ResourceSearchRestriction.FileName | OEIShared.IO.ResourceSearchRestriction.TemporaryErfs) 
				| OEIShared.IO.ResourceSearchRestriction.Custom)));
			this.rescUIc.ResourceType = ((ushort)(0));
			this.rescUIc.ResourceChanged += new System.EventHandler(this.rescUIc_ResourceChanged);
			// 
			// updateButton
			// 
			resources.ApplyResources(this.updateButton, "updateButton");
			this.updateButton.Name = "updateButton";
			this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
			// 
			// scriptParamControl
			// 
			resources.ApplyResources(this.scriptParamControl, "scriptParamControl");
			this.scriptParamControl.Name = "scriptParamControl";
			this.scriptParamControl.ParameterNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("scriptParamControl.ParameterNames")));
			this.scriptParamControl.Parameters = null;
			this.scriptParamControl.ParameterChanged += new System.EventHandler(this.scriptParamControl_ParameterChanged);
			// 
			// NWN2ScriptFunctorControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.updateButton);
			this.Controls.Add(this.scriptParamControl);
			this.Controls.Add(this.rescUIc);
			this.MinimumSize = new System.Drawing.Size(200, 23);
			this.Name = "NWN2ScriptFunctorControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.OnLoad);
			this.SizeChanged += new EventHandler( this.rearrange );
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad(object sender, EventArgs e)
		{
			// Set before the reload so that any later Functor assignment reloads at once.
			isLoading = true;

			if (!this.DesignMode)
			{
				// Limits the picker to ncs resources; in design mode nothing is loaded.
				rescUIc.ResourceType = BWResourceTypes.GetResourceType("ncs");
				reloadScript();
			}
		}

		/// <summary>
		/// A null functor clears all three child values. A null or missing script still shows the
		/// parameters but clears the names. Any exception while reading or parsing is swallowed,
		/// and the names stay as they were.
		/// </summary>
		private void reloadScript()
		{
			try 
			{
				try
				{
					// Must come before assigning rescUIc.Resource, because that assignment can
					// raise ResourceChanged.
					isIgnoringScriptChanged = true;
					if (this.functor == null)
					{
						rescUIc.Resource = null;
						scriptParamControl.Parameters = null;
						scriptParamControl.ParameterNames = null;
						return;
					}

					rescUIc.Resource = functor.Script;				
					scriptParamControl.Parameters = functor.Parameters;

					// A missing entry has no readable text, so no names can be parsed.
					if (functor.Script is MissingResourceEntry || functor.Script == null)
					{
						scriptParamControl.ParameterNames = null;
						return;
					}

					CsParser p = new CsParser();

					//just read the script.
					Stream stream = functor.Script.GetStream(false);
					// The whole text is split on '\n' into parser lines. Release follows the read
					// to pair with GetStream.
					StreamReader reader = new StreamReader(stream);
					p.Lines = reader.ReadToEnd().Split('\n');
					reader.Close();
					functor.Script.Release();

					p.ReparseText();

					StringCollection stringCollection = new StringCollection();
					ArrayList nodeCollection = new ArrayList();
					ArrayList paramNodeCollection = new ArrayList();

					// Both searches fill one list, so ONREMOVE identifiers come before
					// GETPARAMETERS ones. A name used twice is added twice.
					GetNodesByMethodName(p.SyntaxTree.Root, "ONREMOVE", nodeCollection);
					GetNodesByMethodName(p.SyntaxTree.Root, "GETPARAMETERS", nodeCollection);
				
					foreach (SyntaxNode node in nodeCollection)
					{
						// Every Identifier node anywhere under each matched function is collected,
						// at any depth.
						GetNodesByType(node, (int)NwScriptClassProxy.SyntaxNodeTypes.Identifier, paramNodeCollection);
					}

					foreach (SyntaxNode node in paramNodeCollection)
					{
						stringCollection.Add(node.Name);
					}
					scriptParamControl.ParameterNames = stringCollection;
				}
				catch (Exception) 
				{
				}
			}
			finally
			{
				// Runs on the early returns as well, so picker changes made later by the user are
				// handled again.
				isIgnoringScriptChanged = false;
			}
		}



		/// <summary>
		/// Pre-order recursive walk. It adds each FunctionNode whose Name equals methodName
		/// exactly, including nested matches.
		/// </summary>
		public void  GetNodesByMethodName( ISyntaxNode parent, string methodName, ArrayList nodeCollection) 
		{ 
			if(parent.NodeType==(int)NwScriptClassProxy.SyntaxNodeTypes.FunctionNode && parent.Name == methodName) 
			{ 
				nodeCollection.Add( parent );
			} 
			if( parent.ChildCount > 0 ) 
			{ 
				foreach( ISyntaxNode node in parent.ChildList ) 
				{ 
					GetNodesByMethodName(node,methodName,nodeCollection); 
				} 
			} 
		} 

		/// <summary>
		/// The same walk, filtered by node type alone.
		/// </summary>
		public void  GetNodesByType( ISyntaxNode parent, int nodeType, ArrayList nodeCollection) 
		{ 
			if( parent.NodeType==nodeType) 
			{ 
				nodeCollection.Add( parent );
			} 
			if( parent.ChildCount > 0 ) 
			{ 
				foreach( ISyntaxNode node in parent.ChildList ) 
				{ 
					GetNodesByType(node, nodeType, nodeCollection); 
				} 
			} 
		} 

		/// <summary>
		/// Writes the subtree as text. Each node is indented four spaces per depth level (depth 2
		/// gives eight), followed by a type label or UNKNOWN and its attribute names; two newlines
		/// close each subtree.
		/// </summary>
		private void writeTree(ISyntaxNode node, StreamWriter writer, int depth)
		{
			string str = "Node Name: " + node.Name; 
			for(int i=0;i<depth;i++)
				str = str.Insert(0, "    ");
			switch(node.NodeType)
			{
				case(int)NwScriptClassProxy.SyntaxNodeTypes.FunctionNode:
					str += " Type: FUNCTIONNODE";
					break;
				case (int)NwScriptClassProxy.SyntaxNodeTypes.Identifier:
					str += " Type: IDENTIFIER";
					break;

				case (int)NwScriptClassProxy.SyntaxNodeTypes.ParameterNode:
					str += " Type: PARAMETERNODE";
					break;
				case (int)NwScriptClassProxy.SyntaxNodeTypes.DotName:
					str += " Type: DOTNAME";
					break;
				case (int)NwScriptClassProxy.SyntaxNodeTypes.DotName_FunctionCall:
					str += " Type: DOTNAME_FUNCTIONCALL";
					break;
				case (int)NwScriptClassProxy.SyntaxNodeTypes.MLABString:
					str += " Type: MLABSTRING";
					break;
				case (int)NwScriptClassProxy.SyntaxNodeTypes.ParameterList:
					str += " Type: PARAMETERLIST";
					break;
				default:
					str += " Type: UNKNOWN";
					break;

			}

			if(node.AttributeList!=null)
			{
				for(int i=0;i<node.AttributeList.Count;i++)
				{
					str += "    Attribute Name: " + node.AttributeList[i].Name;

				}
			}
			writer.Write(str + "\n");
			foreach(ISyntaxNode childNode in node.ChildList)
			{
				writeTree(childNode, writer, depth+1);
			}

			writer.Write("\n\n");
		}

		/// <summary>
		/// A user pick: the script is stored into the functor, names are re-parsed, and listeners
		/// are notified.
		/// </summary>
		private void rescUIc_ResourceChanged(object sender, EventArgs e)
		{
			if (!isIgnoringScriptChanged)
			{
				functor.Script = rescUIc.Resource;
				reloadScript();
				if (functorChangedEvent != null)
					functorChangedEvent(this, EventArgs.Empty);
			}
		}

		private void scriptParamControl_ParameterChanged(object sender, EventArgs e)
		{
			if (functorChangedEvent != null)
				functorChangedEvent(this, EventArgs.Empty);
		}

		private void updateButton_Click(object sender, EventArgs e)
		{
			if (DesignMode) return;
		    
			updateParameters();
			// Reloading after reconciling refreshes the names and parameters shown.
			reloadScript();
		}

		private void rearrange(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A null script empties the functor's parameters, and a missing script leaves them
		/// untouched.
		/// </summary>
		private void updateParameters() 
		{
			if(functor==null) 
			{
				return;
			}
			if (functor.Script == null) 
			{
				functor.Parameters.Clear();
				return;
			}
			if ( functor.Script is MissingResourceEntry) 
			{
				return;
			}
		    
			bool paramsChanged = false;
			bool questionTypeChange = true;
			// Returns null when the script cannot be compiled.
			NWN2ScriptParameterCollection newParameters = NWN2ToolsetMainForm.Compiler.GetParametersForScript(functor.Script.ResRef.Value, System.IO.Path.GetTempPath());
		    
			if (newParameters == null) 
			{
				// Answering Yes continues with an empty list and clears questionTypeChange. All
				// existing parameters are then removed, whatever the user answers to the removal
				// prompt. For example, three parameters become zero.
				if (MessageBox.Show(RMManager.GetString(this.GetType(), "NWN2ScriptFunctorControl_CantCompileMsg"), RMManager.GetString(this.GetType(), "NWN2ScriptFunctorControl_CantCompile"), MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No) 
				{
					return;
				}
				else 
				{
					newParameters = new NWN2ScriptParameterCollection();
					questionTypeChange = false;
				}
			}
		   
			// Only trailing new parameters are appended, as serialization clones, so existing
			// values are kept. For example, 2 existing against 4 reported appends indices 2 and 3.
			for (int i = functor.Parameters.Count; i < newParameters.Count; i++) 
			{
				functor.Parameters.Add(CommonUtils.SerializationClone(newParameters[i]) as NWN2ScriptParameter);
				paramsChanged = true;
			}
		   
			if (functor.Parameters.Count > newParameters.Count) 
			{
				DialogResult dr = MessageBox.Show(RMManager.GetString(this.GetType(), "NWN2ScriptFunctorControl_RemoveExtraVarsMsg"), RMManager.GetString(this.GetType(), "NWN2ScriptFunctorControl_CantCompile"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (questionTypeChange == false || dr == DialogResult.Yes) 
				{
					paramsChanged = true;
					// Removes from the end until the counts match. For example, 5 against 3
					// removes two.
					for (int i = functor.Parameters.Count; i > newParameters.Count; i--) 
					{
						functor.Parameters.Remove(functor.Parameters.Count - 1);
					}
				}
			}
		 
			bool typeChanged = false;
			// One prompt per mismatched index; any Yes sets typeChanged. The loop is bounded by
			// the new count, so kept extras are not checked.
			for (int i = 0; i < newParameters.Count; i++)
			{
				if (functor.Parameters[i].ParameterType != newParameters[i].ParameterType) 
				{
					if ( MessageBox.Show(RMManager.GetString(this.GetType(), "NWN2ScriptFunctorControl_VarTypeChangeMsg"), RMManager.GetString(this.GetType(), "NWN2ScriptFunctorControl_CantCompile"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) 
					{
						typeChanged = true;
					}
				}
			}
		    
			if (typeChanged) 
			{
				paramsChanged = true;
				// Copies the type at every index, not only at the indices where the user answered
				// Yes.
				for (int i = 0; i < newParameters.Count; i++)
				{
					functor.Parameters[i].ParameterType = newParameters[i].ParameterType;
				}
			}
		    
			// Listeners are notified only when something actually changed.
			if (paramsChanged && functorChangedEvent != null)
				functorChangedEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Hidden from the property grid and from designer serialization.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NWN2ScriptFunctor Functor 
		{
			get 
			{
				return functor;
			}
			set 
			{
				functor = value;
				// Before Load, the value is only stored.
				if (!this.DesignMode && isLoading)
				{
					reloadScript();
				}
			}
		}

		public event EventHandler FunctorChanged
		{
			add
			{
				functorChangedEvent += value;
			}
			remove
			{
				functorChangedEvent -= value;
			}
		}

		/// <summary>
		/// Passed straight through to the resource picker.
		/// </summary>
		public string FilterString
		{
			get
			{
				return rescUIc.FilterString;
			}
			set
			{
				rescUIc.FilterString = value;
			}
		}
	}
}
