/*
 * Starts the external 3D renderer on its own background thread and describes creature body-piece
 * slots. RendererStartupHelper is given a manager and two ports, then StartThread launches
 * RunThread. RunThread loads the renderer assembly from the resource base directory, finds a
 * concrete renderer type by reflection and calls its static setup method. It then hands the
 * renderer the resource directory as a zero-terminated ASCII buffer and publishes the new renderer
 * on the manager. Finally it runs the renderer until Run returns and calls the static cleanup
 * method.
 */
namespace NWN2Toolset.NWN2.NetDisplay
{
    #region Namespaces

    using System;
    using System.Threading;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using NWN2Toolset.NWN2.Data.Instances;

    using OEIShared.NetDisplay;
    using NWN2Toolset.NWN2.Data;
    using NWN2Toolset.NWN2.Data.Blueprints;
    using NWN2Toolset.NWN2.Data.Templates;
    using NWN2Toolset.NWN2;
    using NWN2Toolset.NWN2.Views;

    using OEIShared.IO;
    using OEIShared.Utils;
    using OEIShared.UI;

    using NWN2Toolset.NWN2.Data.Factions;


    using Microsoft.DirectX;
    using NWN2Toolset.NWN2.IO;

    using IRenderer;
    using OEILocalization;
    using Demeanor;

    #endregion

    /// <summary>
    /// Plain mutable holder for one row of the creature slot table: a body-piece slot, a suffix
    /// string, a mandatory flag and an animatable slot.
    /// </summary>
    class NWN2CreaturePacketNameSlotTuple
    {
        internal NWN2CreaturePacketNameSlotTuple(
            NWN2_GameModelEnums.NWN2_BodyPieceSlot eSlot,
            string                                 sSuffix,
            bool                                   bMandatory,
            NWN2_GameModelEnums.NWN2_AnimatableSlot eAnimatableSlot)
        {
            m_Slot = eSlot;
            m_Suffix = sSuffix;
            m_Mandatory = bMandatory;
            m_AnimatableSlot = eAnimatableSlot;
        }

        NWN2_GameModelEnums.NWN2_BodyPieceSlot m_Slot;
        string m_Suffix = String.Empty;
        bool m_Mandatory;
        NWN2_GameModelEnums.NWN2_AnimatableSlot m_AnimatableSlot;

        public NWN2_GameModelEnums.NWN2_BodyPieceSlot Slot
        {
            get { return m_Slot; }
            set { m_Slot = value; }
        }

        public string Suffix
        {
            get { return m_Suffix; }
            set { m_Suffix = value; }
        }

        public bool Mandatory
        {
            get { return m_Mandatory; }
            set { m_Mandatory = value; }
        }

        public NWN2_GameModelEnums.NWN2_AnimatableSlot AnimatableSlot
        {
            get { return m_AnimatableSlot; }
            set { m_AnimatableSlot = value; }
        }
    }

    /// <summary>
    /// Manager and both ports must be set before StartThread is called, since RunThread reads them
    /// on the new thread.
    /// </summary>
    class RendererStartupHelper
    {
        #region Public Fields
        public NWN2NetDisplayManager Manager;
        public ushort PortHostToRenderer;
        public ushort PortRendererToHost;
        #endregion

        #region Public Methods

        internal void StartThread()
        {
            #region Start up the thread that manages the 3D renderer
            // The thread is stored on the manager before it starts, so the manager holds it even
            // while RunThread is still loading the renderer.
            Manager.RenderingThread = new Thread(new ThreadStart(this.RunThread));
            Manager.RenderingThread.Name = StringEncryptor.ᐁ("ᒷᓀᒷᒛᒉᒽᓘᓘᓕᓜᓎᓝᒉᒻᓎᓗᓍᓎᓛᓎᓛ");
            Manager.RenderingThread.Priority = ThreadPriority.Normal;
            // As a background thread it does not keep the process alive once the foreground
            // threads end.
            Manager.RenderingThread.IsBackground = true;
            Manager.RenderingThread.Start();
            #endregion


        }
        #endregion

        #region Private Methods
        private unsafe void RunThread()
        {
            // Handle of the module that contains NWN2NetDisplayManager, later passed to the
            // renderer's Run.
            IntPtr ptrInstance = Marshal.GetHINSTANCE(typeof(NWN2NetDisplayManager).Module);
            Assembly rendererAsmb = null;
            try
            {
                // The assembly path is built from ResourceManager's base directory, while the
                // directory later sent to the renderer comes from NWN2ResourceManager.
                rendererAsmb = Assembly.LoadFile(Path.Combine(ResourceManager.Instance.BaseDirectory, StringEncryptor.ᐁ("ᓗᓠᓗᒛᓝᓘᓘᓕᓜᓎᓝᓛᓎᓗᓍᓎᓛᓎᓛᒗᓍᓕᓕ")));
                Type[] rendererTypes = rendererAsmb.GetExportedTypes();

                Type rendererType = null;
                foreach (Type t in rendererTypes)
                {
                    // Picks the first exported concrete type that implements INetDisplayRenderer.
                    // When none is found, nothing runs, renderer stays null, and no message is shown.
                    if (t.GetInterface(typeof(IRenderer.INetDisplayRenderer).Name) != null && t.IsInterface == false)
                    {
                        rendererType = t;
                        break;
                    }
                }
                if (rendererType != null)
                {
                    // The three entry points are looked up by name as public static methods and
                    // are called in the order setup, resource directory, then cleanup, with Run in
                    // between.
                    MethodInfo Initialize = rendererType.GetMethod(StringEncryptor.ᐁ("ᒲᓗᓒᓝᓒᓊᓕᓒᓣᓎ"), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    MethodInfo Cleanup = rendererType.GetMethod(StringEncryptor.ᐁ("ᒽᓎᓛᓖᓒᓗᓊᓝᓎ"), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    MethodInfo SetResourceDir = rendererType.GetMethod(StringEncryptor.ᐁ("ᒼᓎᓝᒻᓘᓘᓝᒹᓊᓝᓑ"), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

                    Initialize.Invoke(null, new object[] { });

                    // now play the 'tell which directories to look in for resources'-game

                    int bytesUsed = 0;
                    int charsUsed = 0;
                    bool completed = false;

                    // The buffer is one byte longer than the path, and ASCII writes one byte per
                    // character, so the last byte keeps its zero default and ends the string; for
                    // a 10-character directory the buffer is 11 bytes, bytes 0 to 9 hold the path
                    // and byte 10 is zero. Characters outside ASCII are written as the encoder's
                    // replacement character '?'.
                    byte[] resources = new byte[NWN2ResourceManager.Instance.BaseDirectory.Length + 1];
                    Encoding.ASCII.GetEncoder().Convert(NWN2ResourceManager.Instance.BaseDirectory.ToCharArray(), 0, NWN2ResourceManager.Instance.BaseDirectory.Length, resources, 0, resources.Length, /*flush*/true, out charsUsed, out bytesUsed, out completed);

                    // fixed pins the buffer so the address handed over stays valid for the whole
                    // SetResourceDir call; the pointer is passed as an int.
                    fixed (byte* pResources = resources)
                    {
                        SByte* pszResources = (SByte*)pResources;
                        SetResourceDir.Invoke(null, new object[] { (int)pszResources });
                    }


                    // now create and run the renderer

                    IRenderer.INetDisplayRenderer renderer = Activator.CreateInstance(rendererType) as IRenderer.INetDisplayRenderer;
                    // renderer is published before Run blocks, which lets Update begin flagging redraws
                    // while the renderer is running.
                    Manager.renderer = renderer;
                    // The connection string joins the host-to-renderer port, a fixed string and
                    // the renderer-to-host port, in that order.
                    renderer.Run(ptrInstance, IntPtr.Zero, PortHostToRenderer.ToString() + StringEncryptor.ᐁ("ᒉ") + PortRendererToHost.ToString(), -1);

                    // Reached only when Run returns without throwing.
                    Cleanup.Invoke(null, new object[] { });
                }
            }
            catch (FileNotFoundException e)
            {
                // Only a missing file is reported, as the localized message followed by the
                // exception text; other exceptions are not caught here.
                MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒷᓎᓝᒭᓒᓜᓙᓕᓊᓢᒶᓊᓗᓊᓐᓎᓛᓈᒻᓎᓗᓍᓎᓛᓎᓛᒽᓑᓛᓎᓊᓍᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")) + e.ToString(), RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

    }

}
