/*
 * Maps each model node type to the GUI factory that builds its tree node, list row, context menu,
 * view, grid parts and select processor. The static constructor fetches the default factory from
 * the singleton store and then registers a fixed node-to-factory table. A lookup walks a node's
 * class hierarchy to the nearest registered ancestor, falls back to the default factory, and
 * caches the result under the exact type. Each public Create or Get method resolves the factory
 * this way and then delegates to it.
 */
using System;
using System.Windows.Forms;
using P2CModel.Nodes;
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.NodeControls.ListControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using System.Collections.Generic;
using CommanderControlLib.Views;
using P2CModel.Nodes.Types;
using UtilsLib.Generic;
using CommanderControlLib.NodeControls.StorageFactories.NEMX.Calendar;
using P2CModel.Nodes.Storage.NEMX.Calendar;
using P2CModel.Nodes.Storage.NEMX.Task;
using P2CModel.Nodes.Storage.NEMX;
using CommanderControlLib.NodeControls.StorageFactories.NEMX;
using P2CModel.Nodes.Storage.NEMX.Contacts;
using CommanderControlLib.NodeControls.StorageFactories.NEMX.Contacts;

namespace CommanderControlLib.NodeControls
{
    public class MainFactory
    {
        private static IGuiFactory defaultGuiFactory = null;

        /// <summary>
        /// Its indexer returns a factory instance for a factory type, or null when it cannot
        /// provide one; the static constructor and Register both check for that null.
        /// </summary>
        private static DynamicSingletonsFactory<IGuiFactory> factoriesStorage = new DynamicSingletonsFactory<IGuiFactory>();
        /// <summary>
        /// Filled by registration and extended by the cache in GetGuiFactory; several node types
        /// may share one factory instance.
        /// </summary>
        private static Dictionary<Type, IGuiFactory> factoriesMap = new Dictionary<Type, IGuiFactory>();

        /// <summary>
        /// Runs once before MainFactory is first used. If it throws, every later use of the class
        /// fails with a TypeInitializationException.
        /// </summary>
        static MainFactory()
        {
            defaultGuiFactory = factoriesStorage[typeof(DefaultGuiFactory)];
            if (defaultGuiFactory == null)
            {
                throw new Exception("Could not find DefaultGuiFactory");
            }
            HookNodesWithFactories();
        }

        /// <summary>
        /// An unknown factory type is reported and skipped rather than thrown, so the remaining
        /// entries still register. A node type registered twice makes Dictionary.Add throw.
        /// </summary>
        private static void Register(Type nodeType, Type factoryType)
        {
            IGuiFactory factory = factoriesStorage[factoryType];
            if (factory == null)
            {
                Common.ExplorerManager.OnProcessException
                        (new Exception(string.Format("Unknown gui factory type  : \"{0}\"", factoryType.Name)));
                return;
            }
            factoriesMap.Add(nodeType, factory);
        }

        /// <summary>
        /// Example: a class derived from NEMX_MessageNode that has no entry of its own misses the
        /// first lookup. The loop then steps to NEMX_MessageNode, takes its factory and stores it
        /// under the derived type. A type with no registered ancestor gets the default factory,
        /// which is also cached. The lock covers the whole miss-then-add sequence, so two threads
        /// cannot add the same key.
        /// </summary>
        public static IGuiFactory GetGuiFactory(INode node)
        {
            IGuiFactory guiFactory = null;
            Type nodeType = node.GetType();
            Type curNodeType = nodeType;

            lock (factoriesMap)
            {
                if (!factoriesMap.TryGetValue(curNodeType, out guiFactory))
                {
                    do
                    {
                        curNodeType = curNodeType.BaseType;
                    }
                    // Stops at the top of the hierarchy or at a type named Object. On every miss
                    // TryGetValue sets guiFactory to null, so null after the loop means no
                    // ancestor matched.
                    while (curNodeType != null &&
                        curNodeType.Name != "Object" &&
                        !factoriesMap.TryGetValue(curNodeType, out guiFactory));
                    if (guiFactory == null)
                    {
                        guiFactory = defaultGuiFactory;
                    }
                    // Caches under the original type, not the ancestor where the match was found,
                    // so the next call for that type skips the walk.
                    factoriesMap.Add(nodeType, guiFactory);
                }
            }
            return guiFactory;
        }

        /// <summary>
        /// These wrappers resolve the factory on every call; after the first call for a type, that
        /// is a single cached dictionary lookup.
        /// </summary>
        public static BaseTreeNode CreateTreeNode(INode node)
        {
            return GetGuiFactory(node).CreateTreeNode(node);
        }

        public static BaseListNode CreateListNode(INode node)
        {
            return GetGuiFactory(node).CreateListNode(node);
        }

        public static IContextMenu CreateContextMenu(INode node)
        {
            return GetGuiFactory(node).CreateContextMenu(node);
        }

        public static BaseView CreateView(INode node)
        {
            return GetGuiFactory(node).CreateView(node);
        }

        /// <summary>
        /// Select processors and column generators are obtained without the node, so they depend
        /// only on which factory the node maps to.
        /// </summary>
        public static SelectProcessors.ISelectProcessor GetSelectProcessor(INode node)
        {
            return GetGuiFactory(node).GetSelectProcessor();
        }

        public static IColumnsGenerator GetColumnsGenerator(INode node)
        {
            return GetGuiFactory(node).GetColumnsGenerator();
        }

        public static BaseGridItem CreateGridItem(INode node, IGridColumnsGenerator columnsGenerator)
        {
            return GetGuiFactory(node).CreateGridItem(node, columnsGenerator);
        }

        public static IGridColumnsGenerator CreateGridColumnsGenerator(INode node)
        {
            return GetGuiFactory(node).CreateGridColumnsGenerator(node);
        }

        /// <summary>
        /// Called by the static constructor. Each Register uses Dictionary.Add, so registering a
        /// type that is already present throws.
        /// </summary>
        public static void HookNodesWithFactories()
        {
            Register(typeof(P2CModel.Nodes.Smart_Analyser.AdvancedSaRootNode), typeof(AdvancedSaRootFactory));
            Register(typeof(P2CModel.Nodes.Smart_Analyser.AdvancedSaCategoryNode), typeof(AdvancedSaCategoryGuiFactory));
            Register(typeof(P2CModel.Nodes.Smart_Analyser.AdvancedSaAvailableNode), typeof(AdvancedSaAvailableGuiFactory));
            Register(typeof(P2CModel.Nodes.Smart_Analyser.AdvancedSaNotAvailableNode), typeof(AdvancedSaNotAvailableGuiFactory));

            Register(typeof(P2CModel.Nodes.Hashes.HashesRootNode), typeof(HashesRootGuiFactory));
            Register(typeof(P2CModel.Nodes.Hashes.TablesRootNode), typeof(TablesRootGuiFactory));
            Register(typeof(P2CModel.Nodes.Hashes.WrongDatabase), typeof(WrongDatabaseGuiFactory));
            Register(typeof(P2CModel.Nodes.Hashes.TableNode), typeof(TableGuiFactory));
            Register(typeof(P2CModel.Nodes.Hashes.TallevioRootNode), typeof(TallevioRootGuiFactory));
            Register(typeof(P2CModel.Nodes.Hashes.TallevioNode), typeof(TallevioGuiFactory));
            Register(typeof(P2CModel.Nodes.CaseNode), typeof(CaseGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.IndexResultNode), typeof(IndexResultGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.TallevioResultNode), typeof(TallevioResultGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.TallevioViewNode), typeof(TallevioViewItemGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.IndexDBOnlyNode), typeof(IndexDBOnlyGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.TypesGroupNode), typeof(TypesGroupGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.TypesRootNode), typeof(TypesRootGuiFactory));
            // ReportResultsNode maps to TypesGroupGuiFactory, not ReportResultsGuiFactory; its
            // context menu comes from TypesGroupGuiFactory.
            Register(typeof(P2CModel.Nodes.Types.ReportResultsNode), typeof(TypesGroupGuiFactory));
            Register(typeof(P2CModel.Nodes.Types.TallevioViewNodeCollection), typeof(TallevioViewGuiFactory));
            
            Register(typeof(P2CModel.Nodes.BookmarkFolderNode), typeof(BookmarkFolderGuiFactory));
            Register(typeof(P2CModel.Nodes.BookmarkNode), typeof(BookmarkGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.MountPointNode), typeof(MountPointGuiFactory));
            // Storage subclasses without an entry of their own reach this factory through the
            // base-type walk in GetGuiFactory.
            Register(typeof(P2CModel.NodesLogic.StorageNode), typeof(CommanderControlLib.NodeControls.StorageFactories.StorageGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.StorageFileNode), typeof(StorageFactories.StorageFileGuiFactory));
            // The mapping is many-to-one: all node types registered with StorageNoGuiFactory share
            // one factory instance.
            Register(typeof(P2CModel.Nodes.Storage.PseudoStreamNode), typeof(StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NonGuiStorageNode), typeof(StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.ForensicStorage.ForensicStorageAuditLogNode), typeof(StorageFactories.ForensicStorage.ForensicStorageAuditLogGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.Converted.ConvertedTextFileNode), typeof(StorageFactories.ConvertedTextGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Calendar.NEMX_AppointmentNode), typeof(StorageFactories.NEMX.Calendar.NEMX_AppointmentGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Calendar.NEMX_CalendarNode), typeof(StorageFactories.NEMX.Calendar.NEMX_CalendarGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Calendar.NEMX_TaskFolderNode), typeof(StorageFactories.NEMX.Task.NEMX_TaskFolderGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Task.NEMX_TaskNode), typeof(StorageFactories.NEMX.Task.NEMX_TaskGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_DatabaseNode), typeof(StorageFactories.NEMX.NEMX_DatabaseGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_MailboxNode), typeof(StorageFactories.NEMX.NEMX_FolderGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_FolderNode), typeof(StorageFactories.NEMX.NEMX_FolderGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_MessageNode), typeof(StorageFactories.NEMX.NEMX_MessageGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_AttachmentNode), typeof(StorageFactories.NEMX.NEMX_AttachmentGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_AttachmentsNode), typeof(StorageFactories.NEMX.NEMX_AttachmentsGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_BodyNode), typeof(CommanderControlLib.NodeControls.StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_BodiesNode), typeof(CommanderControlLib.NodeControls.StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_RecipientNode), typeof(CommanderControlLib.NodeControls.StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_RecipientsNode), typeof(CommanderControlLib.NodeControls.StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.NEMX_HeaderNode), typeof(CommanderControlLib.NodeControls.StorageFactories.StorageNoGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Contacts.NEMX_ContactBookNode), typeof(StorageFactories.NEMX.Contacts.NEMX_ContactBookGuiFactory));
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Contacts.NEMX_ContactRecordNode), typeof(StorageFactories.NEMX.Contacts.NEMX_ContactRecordGuiFactory));
            // Contact groups reuse the contact record factory.
            Register(typeof(P2CModel.Nodes.Storage.NEMX.Contacts.NEMX_ContactGroupNode), typeof(StorageFactories.NEMX.Contacts.NEMX_ContactRecordGuiFactory));
            Register(typeof(P2CModel.Nodes.Smart_Analyser.SARootNode), typeof(CommanderControlLib.NodeControls.StorageFactories.Smart_Analyser.SAGUIFactory));
            Register(typeof(P2CModel.Nodes.Smart_Analyser.SACategoryNode), typeof(CommanderControlLib.NodeControls.StorageFactories.Registry.RegistryRootGuiFactory));
            Register(typeof(P2CModel.Nodes.Smart_Analyser.SAUserNode), typeof(CommanderControlLib.NodeControls.StorageFactories.Smart_Analyser.SAGUIFactory));
        }
    }
}
