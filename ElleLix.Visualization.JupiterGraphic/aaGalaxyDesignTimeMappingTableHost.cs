/*
 * Connects the mapping table to a galaxy object at design time, using the configuration reached
 * through the graphic site. Initialize fetches that object checked out as a configuration editor
 * site. For a newly created app in design time, it writes a default MappingTable.aaMap if none
 * exists, stamps LastModified, validates and commits. SetMappingTableAndAppVerl runs its steps in
 * a fixed chain: temp file, out-of-sync marker, reference-list attribute plus commit, then the
 * table file commit, stopping at the first failure. The first commit notifies the graphic site,
 * drops the folder watcher and marks the app committed, after which folder changes are no longer
 * watched or reported. Uninitialize releases the COM object and the watcher.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using VARIANT = System.Object;

using System.Windows.Forms;
using System.Drawing.Design;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Configuration;
using ElleLix.QuickScript;
using ElleLix.Diagnostics;
using ElleLix.Visualization.InTouchIntegration;

using ElleLix.MessageExchange;

namespace ElleLix.Visualization.JupiterGraphic
{
    internal class aaGalaxyDesignTimeMappingTableHost : aaGalaxyMappingTableHost
    {
        /// <summary>
        /// Type id passed with every attribute read and write this class makes on the config site.
        /// </summary>
        private const short AttributeValueTypeId = 10;

        /// <summary>
        /// Cache for IsNewlyCreatedApp; stays Unknown until it is queried while a config site
        /// exists.
        /// </summary>
        private ITVAppState m_viewAppState = ITVAppState.Unknown;
        private object m_fsObject = null;
        private FileWatcher m_fileWatcher = null;
        /// <summary>
        /// Set by the first CommitITVapp call and never cleared here; once true, monitoring is not
        /// started and folder events are ignored.
        /// </summary>
        private bool m_viewAppCommitted = false;
        private IFolderChangeCallback m_folderChangeCallback = null;
        private enum ITVAppState
        {
            Unknown,
            NewlyCreatedApp,
            ExistingApp,
        }

        /// <summary>
        /// Does nothing without a config site; otherwise writes the current local time as a
        /// FILETIME split into two 32-bit halves.
        /// </summary>
        private void UpdateLastModified()
        {
            if (m_configSite == null)
            {
                return;
            }

            //Update the LastModified timestamp with the current system time.

            long ft = System.DateTime.Now.ToFileTime();
            ElleLix.Core.VBFILETIME vbft;
            // The mask keeps the low 32 bits and the shift keeps the high ones; the int cast
            // preserves the bits, so a low half of 0x80000001 becomes a negative int.
            vbft.LowDateTime = (int)(ft & 0xffffffff);
            vbft.HighDateTime = (int)(ft >> 32);
            ElleLix.Core.IMxValue lastModifiedValue = new ElleLix.Core.MxValueClass();
            lastModifiedValue.PutTime(ref vbft);


            // Update object LastModified time
            int lastModifiedAttributeCookie = m_configSite.GetAttributeCookie("LastModified");
            m_configSite.SetAttribute(lastModifiedAttributeCookie, AttributeValueTypeId, lastModifiedValue);
            Marshal.ReleaseComObject(lastModifiedValue);
        }

        /// <summary>
        /// Returns true only when the final commit reports success; a failed commit returns false
        /// with the commit's message, and an exception returns false with a resource-prefixed
        /// message.
        /// </summary>
        private bool SetVerlAttribute(string[] references, out string errorMsg)
        {
            errorMsg = string.Empty;
            Logger.LogTrace("Mapping Table: Begin setting _Verl attribute to ITVApp object...");
            try
            {
                // Set _VisualElementReferenceList
                ElleLix.Core.IMxValue visualElementReferenceListValue = new ElleLix.Core.MxValueClass();

                // When references is null, no elements are added before the value is written.
                if (references != null)
                {
                    for (int i = 0; i < references.Length; i++)
                    {
                        ElleLix.Core.MxValue sValue = new ElleLix.Core.MxValue();
                        sValue.PutString(references[i]);
                        // Element indices are 1-based: references[0] becomes element 1, and
                        // references[n-1] becomes element n.
                        visualElementReferenceListValue.PutElement(i + 1, sValue);
                        Marshal.ReleaseComObject(sValue);
                    }
                }


                int visualElementReferenceListAttributeCookie = m_configSite.GetAttributeCookie("_VisualElementReferenceList");
                m_configSite.SetAttribute(visualElementReferenceListAttributeCookie, AttributeValueTypeId, visualElementReferenceListValue);
                Marshal.ReleaseComObject(visualElementReferenceListValue);

                // Runs before the commit below, so the new timestamp is committed together with
                // the reference list.
                UpdateLastModified();

                // During migration, the same emptied value is written to both the ref-count and
                // the _NameSpace attributes.
                if (m_migrationInProgress)
                {
                    // Discard the reference usage information so that V1 runtime won't be confused by "_Verl" usage in the new application.
                    ElleLix.Core.MxValue nullValue = new ElleLix.Core.MxValue();
                    nullValue.Empty();

                    visualElementReferenceListAttributeCookie = m_configSite.GetAttributeCookie("_VisualElementReferenceListRefCount");
                    m_configSite.SetAttribute(visualElementReferenceListAttributeCookie, AttributeValueTypeId, nullValue);

                    //set _NameSpace to empty

                    visualElementReferenceListAttributeCookie = m_configSite.GetAttributeCookie("_NameSpace");
                    m_configSite.SetAttribute(visualElementReferenceListAttributeCookie, AttributeValueTypeId, nullValue);
                }

                // A non-success status falls through to return false, with errorMsg left as the
                // commit set it.
                if (CommitITVapp(out errorMsg) == ElleLix.Core.EPACKAGEOPERATIONSTATUS.PACKAGE_OP_SUCCESS)
                {
                    Logger.LogTrace("Mapping Table: End setting _Verl attribute and Commit to ITVApp object - completed successfully.");
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                errorMsg = Strings.GetString("IDS_COMMIT_FAILED") + ex.Message;
                Logger.LogWarning(errorMsg);
            }
            return false;
        }

        internal bool IsNewlyCreatedApp()
        {
            // The attributes are read only once; later calls return the cached state. Without a
            // config site, the result is false and the check is retried on the next call.
            if (m_viewAppState == ITVAppState.Unknown && m_configSite != null)
            {
                ElleLix.Core.IMxValue errorsValue = new ElleLix.Core.MxValueClass();
                int cookie = m_configSite.GetAttributeCookie("Errors");
                m_configSite.GetAttribute(cookie, AttributeValueTypeId, errorsValue);
                int errorsDim = 0;
                errorsValue.GetDimensionSize(out errorsDim);
                // An "Errors" array with at least one element marks the app as new. For example, a
                // size of 2 gives NewlyCreatedApp and 0 gives ExistingApp.
                m_viewAppState = (errorsDim > 0) ? ITVAppState.NewlyCreatedApp : ITVAppState.ExistingApp;
                Marshal.ReleaseComObject(errorsValue);
            }
            return m_viewAppState == ITVAppState.NewlyCreatedApp;
        }

        private void DisposeFileWatcher()
        {
            if (m_fileWatcher != null)
            {
                m_fileWatcher.Dispose();
                m_fileWatcher = null;
            }
        }

        /// <summary>
        /// The commit status is returned as is; the first-call side effects run whether or not that
        /// commit succeeded.
        /// </summary>
        private ElleLix.Core.EPACKAGEOPERATIONSTATUS CommitITVapp(out string errorMsg)
        {
            var retVal = m_configSite.Commit(out errorMsg);
            if (!m_viewAppCommitted)
            {
                if (m_graphicSite != null)
                {
                    m_graphicSite.OnAfterFirstITVACommit();
                }
                // The watcher is no longer needed after the first commit, because FolderChange
                // events are ignored from then on.
                DisposeFileWatcher();
                m_viewAppCommitted = true;
            }
            return retVal;
        }

        /// <summary>
        /// The existence of OutOfSync.dat in the app folder is the flag. The empty using block only
        /// creates or opens the file, and OpenWrite leaves any existing content in place.
        /// </summary>
        private bool SetSyncFlag()
        {
            Logger.LogTrace("Mapping Table: Set the out of sync flag...");
            try
            {
                string outOfSyncFilePath = System.IO.Path.Combine(InTouchAppPath, "OutOfSync.dat");
                using (System.IO.FileStream fs = System.IO.File.OpenWrite(outOfSyncFilePath))
                {
                }
            }
            catch (System.Exception ex)
            {
                string errMsg = Strings.GetString("IDS_FAILED_CREATING_OUT_OF_SYNC") + ex.Message;
                Logger.LogError(errMsg);
                return false;
            }
            Logger.LogTrace("Mapping Table: The out of sync flag was set successfully...");
            return true;
        }

        /// <summary>
        /// A missing file counts as success; false is returned only if the existence check or the
        /// delete throws.
        /// </summary>
        public override bool DeleteSyncFlag()
        {
            Logger.LogTrace("Mapping Table: Delete the out of sync flag...");
            try
            {
                string outOfSyncFilePath = System.IO.Path.Combine(InTouchAppPath, "OutOfSync.dat");
                if (System.IO.File.Exists(outOfSyncFilePath))
                {
                    System.IO.File.Delete(outOfSyncFilePath);
                }
            }
            catch (System.Exception ex)
            {
                Logger.LogError(ex.Message);
                return false;
            }
            Logger.LogTrace("Mapping Table: The out of sync flag was deleted successfully...");
            return true;
        }

        public override bool Initialize(IJupiterGraphicSite graphicSite, out string errorMsg)
        {
            // The site is stored before any check, so it remains set even when initialization
            // fails.
            m_graphicSite = graphicSite;
            try
            {
                ElleLix.Configuration.IGalaxyConfigurationV12 galaxyConfiguration = m_graphicSite.GalaxyConfiguration as ElleLix.Configuration.IGalaxyConfigurationV12;

                if (galaxyConfiguration == null)
                {
                    errorMsg = Strings.GetString("IDS_INVALID_PARAMS");
                    Logger.LogError("Mapping table host initialization failed. " + errorMsg);
                    return false;
                }

                // The object id obtained here selects the galaxy object fetched below.
                if (!GetITVAppObjectID(out m_objectID, out errorMsg))
                {
                    Logger.LogError("Mapping table host initialization failed. " + errorMsg);
                    return false;
                }

                ElleLix.Core.ERRORCODE configErr;
                string configErrMsg;
                galaxyConfiguration.GetObjectInternal(m_objectID, ElleLix.Core.ECODEMODULES.MX_CODEMODULE_CONFIGURATIONEDITOR, false,
                    out m_fsObject, out configErr, out configErrMsg, ElleLix.Core.EPACKAGEPROP.EPACKAGEPROP_CHECKED_OUT);

                if (configErr == ElleLix.Core.ERRORCODE.ERRORCODE_OK && m_fsObject != null)
                {
                    // The raw object is also kept in m_fsObject so that Uninitialize can release
                    // it.
                    m_configSite = (ElleLix.Core.IConfigurationEditorSite3)m_fsObject;
                }
                else
                {
                    // This failure path returns the configuration's own message without logging
                    // it.
                    errorMsg = configErrMsg;
                    return false;
                }

                // Save the mapping table to file for a newly created ITVA (with no errors) in design time.
                ElleLix.Core.EPACKAGEOPERATIONSTATUS retVal = ElleLix.Core.EPACKAGEOPERATIONSTATUS.PACKAGE_OP_SUCCESS;
                // For an existing app, or outside design time, retVal stays success, so
                // initialization returns true without a commit.
                if (IsNewlyCreatedApp() && graphicSite.UserMode == ElleLix.MessageExchange.UserMode.DesignTime)
                {
                    string mappingTablePath = System.IO.Path.Combine(InTouchAppPath, "MappingTable.aaMap");
                    if (!File.Exists(mappingTablePath))
                    {
                        MappingTable mt = new MappingTable();
                        try
                        {
                            Logger.LogInfo("Mapping table file doesn't exists in the application folder. Creating a default mapping table...");
                            byte[] blob;
                            // A freshly constructed MappingTable is serialized into blob, and that
                            // blob is written to the table file.
                            mt.Save(out blob, out errorMsg);
                            SaveMappingTableToFile(blob, out errorMsg);
                            Logger.LogInfo("Default mapping table has been created successfully.");
                        }
                        finally
                        {
                            if (mt != null)
                            {
                                ((IDisposable)mt).Dispose();
                            }
                        }
                    }
                    UpdateLastModified();
                    m_configSite.Validate();
                    // This is the first commit, so it also fires OnAfterFirstITVACommit and
                    // disposes any watcher.
                    retVal = CommitITVapp(out errorMsg);
                }

                return retVal == ElleLix.Core.EPACKAGEOPERATIONSTATUS.PACKAGE_OP_SUCCESS;
            }
            catch (System.Exception ex)
            {
                errorMsg = Strings.GetString("IDS_INITIALIZE_MT_HOST_FAILED") + ex.Message;
                Logger.LogError(errorMsg);
                return false;
            }
        }

        public override bool GetMappingTable(out byte[] blob, out string errorMsg)
        {
            return LoadMappingTableFromFile(out blob, out errorMsg);
        }

        /// <summary>
        /// The marker is created before the attribute commit and the table file commit, so it stays
        /// on disk if either of those later steps fails; only DeleteSyncFlag removes it.
        /// </summary>
        public override bool SetMappingTableAndAppVerl(byte[] blob, string[] references, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (!SaveMappingTableToTempFile(blob, out errorMsg))
            {
                return false;
            }

            if (!SetSyncFlag())
            {
                return false;
            }

            if (!SetVerlAttribute(references, out errorMsg))
            {
                return false;
            }

            // Called only after the object commit succeeded.
            return CommitMappingTableToFile(out errorMsg);
        }

        /// <summary>
        /// Always returns true. It does nothing after the first commit, while a watcher already
        /// exists, or before Initialize has set the graphic site. The callback is stored only when
        /// a watcher is created.
        /// </summary>
        public override bool StartApplicationFileMonitoring(IFolderChangeCallback callback)
        {
            if (m_viewAppCommitted || (m_fileWatcher != null) || m_graphicSite == null)
            {
                return true;
            }
            m_fileWatcher = new FileWatcher(this.InTouchAppPath);
            m_fileWatcher.FolderChange += new EventHandler(m_fileWatcher_FolderChange);
            m_folderChangeCallback = callback;
            return true;
        }

        private void m_fileWatcher_FolderChange(object sender, EventArgs e)
        {
            // Events arriving after the first commit, or with no callback stored, are dropped.
            if (!m_viewAppCommitted && (m_folderChangeCallback != null))
            {
                m_folderChangeCallback.OnApplicationFolderChanged();
            }
        }

        /// <summary>
        /// Nulling both fields makes repeated calls do nothing more; m_viewAppCommitted and the
        /// cached app state are left unchanged.
        /// </summary>
        public override void Uninitialize()
        {
            Logger.LogTrace("Unitilizalize Mapping table host - Releasing ITVApp fsObject.");
            if (m_fsObject != null)
            {
                Marshal.ReleaseComObject(m_fsObject);
                m_fsObject = null;
            }
            DisposeFileWatcher();
        }
    }
}
