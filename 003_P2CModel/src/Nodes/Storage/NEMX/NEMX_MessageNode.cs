/*
 * Models one e-mail message in the storage tree and exposes it through IEmailMessage. The storage
 * layer delivers named values to ProcessStream, which casts each into a field that a read-only
 * property then returns. For the property grid, CreatePropertySpec lets a plugin extender convert
 * a value first, then the built-in conversions, and it picks a category from a shared static map.
 * The reader sorts child nodes into recipients, header, bodies, attachments and attached messages,
 * and the IEmailMessage members return null while no reader exists. A message nested in another
 * message can mark its parent as a container and raise the parent's AttachedMessageSelected event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using dorlafen.Interfaces.Email;

using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.NEMX.PropertyEx;
using P2CModel.NodesLogic;
using System.Threading;

namespace P2CModel.Nodes.Storage.NEMX
{
    /// <summary>
    /// Класс узла почтового сообщения
    /// </summary>
    [NodeType("NEMX")]
    [NodeType("SkipItem")]
    public class NEMX_MessageNode : StorageNode, IEmailMessage
    {
        /// <summary>
        /// Registered factory that builds a message node for the given parent and storage wrapper.
        /// </summary>
        public class NEMX_MessageNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_MessageNode(parent, storage);
            }
        } // class NEMX_MessageNodeGenerator

        /// <summary>
        /// Once the base reader has loaded the children, this reader sorts them by runtime type
        /// into the slots the message's IEmailMessage properties return.
        /// </summary>
        internal class NEMX_MessageNodeReader : StorageNodeReader
        {
            private NEMX_RecipientsNode recipients;
            private NEMX_HeaderNode header;
            private NEMX_BodiesNode bodies;
            private NEMX_AttachmentsNode attachments;
            /// <summary>
            /// Created with the reader, so AttachedMessages is an empty collection rather than null
            /// even before ReadNodes runs.
            /// </summary>
            private INodeCollection attachedMessages = new INodeCollection();

            public NEMX_MessageNodeReader(StorageNode storageNode) : base(storageNode)
            { }

            protected override void ReadNodes()
            {
                base.ReadNodes();
                // Holding the lock on node.Nodes for the whole loop keeps any code that locks the
                // same collection from changing it mid-enumeration.
                lock (node.Nodes)
                {
                    foreach (INode n in node.Nodes)
                    {
                        // Each child fills at most one slot. If several children share a type, the
                        // last one in the collection wins. Children of any other type are ignored,
                        // and nested messages are collected rather than overwritten.
                        if (n is NEMX_RecipientsNode)
                            recipients = (NEMX_RecipientsNode)n;
                        else
                        if (n is NEMX_HeaderNode)
                            header = (NEMX_HeaderNode)n;
                        else
                            if (n is NEMX_BodiesNode)
                                bodies = (NEMX_BodiesNode)n;
                            else
                                if (n is NEMX_AttachmentsNode)
                                    attachments = (NEMX_AttachmentsNode)n;
                                else
                                    if (n is NEMX_MessageNode)
                                        attachedMessages.Add(n);
                    }
                }
            }
            
            public NEMX_RecipientsNode Recipients { get { return recipients; } }
            public NEMX_HeaderNode Header { get { return header; } }
            public NEMX_BodiesNode Bodies { get { return bodies; } }
            public NEMX_AttachmentsNode Attachments { get { return attachments; } }
            public INodeCollection AttachedMessages
            {
                get { return attachedMessages; }
            }
        } // class NEMX_MessageNodeReader


        // ----------------------------------------------------------------------
        // constants & static members & events
        private bool encrypted;
        private bool fromMe;
        private bool hasAttachments;
        private bool hadAttachments;
        private int importance;
        private int messageSize;
        private int priority;
        private bool read;
        private bool replyRequested;
        private int sensitivity;
        private bool softDeleted;
        private bool isFalged;
        /// <summary>
        /// Stored as received, but the property grid shows the inverted value (see
        /// CreateNewPropertyValue).
        /// </summary>
        private bool unmodified;
        private bool has_unicode_rfc;
        private Names.ItemClass itemClass;
        /// <summary>
        /// Only ever set to true, by SetMessageAsContainer; it drives IsContainer and blocks
        /// CanBeCleaned.
        /// </summary>
        private bool isContainer;

        /// <summary>
        /// Localized category headers, resolved once at type initialization and shared by every
        /// message node.
        /// </summary>
        private static string strCategoryNEMX;
        private static string strCategorySender;
        private static string strCategoryRecipients;
        private static string strCategorySubject;
        private static string strCategoryMessageFlags;
        private static string strCategoryDates;
        private static string strCategoryAdditionalInfo;
        private static string strCategoryRepresentSender;

        /// <summary>
        /// Maps a property name to the grid category it is shown under. It is static, so one map
        /// serves all instances. The built-in keys go in with Dictionary.Add, which throws
        /// ArgumentException on a duplicate key, so each name may appear only once.
        /// </summary>
        protected static Dictionary<string, string> categoriesMap;

        static NEMX_MessageNode()
        {
            strCategoryNEMX = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX");
            strCategorySender = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.Sender");
            strCategoryRecipients = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.Recipients");
            strCategorySubject = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.Subject");
            strCategoryMessageFlags = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.MessageFlags");
            strCategoryDates = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.Dates");
            strCategoryAdditionalInfo = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.AdditionalInfo");
            strCategoryRepresentSender = BaseContainerNode.resourceManager.GetHeader("Properties.Category.NEMX.RepresentSender");

            categoriesMap = new Dictionary<string, string>();
            categoriesMap.Add("from_me", strCategorySender);
            categoriesMap.Add("from", strCategorySender);
            categoriesMap.Add("sender_addr_type", strCategorySender);
            categoriesMap.Add("sender_email", strCategorySender);
            categoriesMap.Add("sender_name", strCategorySender);

            categoriesMap.Add("to", strCategoryRecipients);
            categoriesMap.Add("cc", strCategoryRecipients);
            categoriesMap.Add("bcc", strCategoryRecipients);

            categoriesMap.Add("subject", strCategorySubject);

            categoriesMap.Add("read", strCategoryMessageFlags);
            categoriesMap.Add("importance", strCategoryMessageFlags);
            categoriesMap.Add("has_attachments", strCategoryMessageFlags);
            categoriesMap.Add("had_attachments", strCategoryMessageFlags);
            categoriesMap.Add("unmodified", strCategoryMessageFlags);
            categoriesMap.Add("soft_deleted", strCategoryMessageFlags);
            categoriesMap.Add("is_flaged", strCategoryMessageFlags);
            categoriesMap.Add("encrypted", strCategoryMessageFlags);
            categoriesMap.Add("reply_requested", strCategoryMessageFlags);
            categoriesMap.Add("sensitivity", strCategoryMessageFlags);
            categoriesMap.Add("priority", strCategoryMessageFlags);

            categoriesMap.Add("creation_date", strCategoryDates);
            categoriesMap.Add("deleted_date", strCategoryDates);
            categoriesMap.Add("send_date", strCategoryDates);
            categoriesMap.Add("received_date", strCategoryDates);
            categoriesMap.Add("modification_date", strCategoryDates);

            categoriesMap.Add("message_class", strCategoryAdditionalInfo);
            categoriesMap.Add("internet_message_id", strCategoryAdditionalInfo);
            categoriesMap.Add("aux_info", strCategoryAdditionalInfo);
            categoriesMap.Add("message_size", strCategoryAdditionalInfo);

            categoriesMap.Add("represent_sender_email", strCategoryRepresentSender);
            categoriesMap.Add("represent_sender_name", strCategoryRepresentSender);

            // After the built-in entries are in place, every registered extender may add its own
            // property-to-category entries.
            foreach (IPropertyExtender propertyExtender in PropertyExtenderMap.GetAllPropertyExtenders())
            {
                propertyExtender.FillCategoriesMap(categoriesMap);
            }
        }

        /// <summary>
        /// String fields start empty rather than null. ProcessStream keeps several of them non-null
        /// by turning a null value into an empty string.
        /// </summary>
        private string from = string.Empty;
        private string sender_addr_type = string.Empty;
        private string internetMessageId = string.Empty;
        private string messageClass = string.Empty;
        private string auxInfo = string.Empty;
        private string to = string.Empty;
        private string senderEmail = string.Empty;
        private string senderName = string.Empty;
        private string representSenderEmail = string.Empty;
        private string representSenderName = string.Empty;
        private string subject = string.Empty;
        /// <summary>
        /// Stays null unless an "attachments_count" stream is processed, which lets callers tell an
        /// unknown count from zero.
        /// </summary>
        private int? attachmentsCount = null;
        private string to_with_groups = string.Empty;
        private string cc_with_groups = string.Empty;
        private string bcc_with_groups = string.Empty;
        /// <summary>
        /// DateTime.MinValue marks a date whose stream was never received.
        /// </summary>
        private DateTime creationDate = DateTime.MinValue;
        private DateTime sentDate = DateTime.MinValue;
        private DateTime receivedDate = DateTime.MinValue;
        private DateTime modificationDate = DateTime.MinValue;
        private DateTime deletedDate = DateTime.MinValue;

        // ----------------------------------------------------------------------
        // constructors & destructor
        public NEMX_MessageNode(INode parent, StorageWrapper storage) : base(parent,storage)
        { }

        // ----------------------------------------------------------------------
        // properties
        //

        protected override IReader CreateReader()
        {
            return new NEMX_MessageNodeReader(this);
        }

        /// <summary>
        /// Backing delegate for AttachedMessageSelected; it is replaced as a whole on every add or
        /// remove.
        /// </summary>
        private INodeDelegate attachedMessageSelected;
        /// <summary>
        /// The lock-free add/remove rebuilds the delegate list and retries with CompareExchange
        /// until no other thread has replaced attachedMessageSelected in between. This keeps concurrent subscribers from
        /// being lost.
        /// </summary>
        public event INodeDelegate AttachedMessageSelected
        {
            add
            {
                INodeDelegate comparand, value2;
                do
                {
                    comparand = attachedMessageSelected;
                    // With a null comparand, Delegate.Combine returns the new handler alone, so
                    // the first subscriber needs no special case.
                    value2 = (INodeDelegate)Delegate.Combine(comparand, value);
                }
                while (comparand != Interlocked.CompareExchange(ref attachedMessageSelected, value2, comparand));
            }
            remove
            {
                INodeDelegate comparand, value2;
                do
                {
                    comparand = attachedMessageSelected;
                    // Delegate.Remove returns null when the last handler is removed, which sends
                    // the field back to null and makes OnAttachedMessageSelected skip the call.
                    value2 = (INodeDelegate)Delegate.Remove(comparand, value);
                }
                while (comparand != Interlocked.CompareExchange(ref attachedMessageSelected, value2, comparand));
            }
        }

        protected override bool CanBeCleaned
        {
            // Cleanable only when all three hold: no attachments, not marked as a container, and
            // not nested inside another message. A top-level message without attachments that was
            // never marked as a container is the case that passes.
            get { return !hasAttachments && !isContainer && !(Parent is NEMX_MessageNode); }
        }

        public override bool IsContainer
        {
            get { return isContainer; }
        }

        public override bool CanContainSortedItems
        {
            // Only a message flagged as having attachments reports that it can hold sorted
            // children.
            get { return hasAttachments; }
        }

        public override string IconName
        {
            get
            {
                return "mail";
            }
        }

        protected override bool MinimizeNativeMemory
        {
            // True for top-level messages. Messages nested in another message report false.
            get { return !(Parent is NEMX_MessageNode); }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.NEMX."; }
        }

        internal override string DefaultPropertyCategory
        {
            get { return strCategoryNEMX; }
        }
        // ----------------------------------------------------------------------
        // Methods
        //
        private static object CreateNewPropertyValue(string propertyName, string category, object val)
        {
            object res = null;
            switch (propertyName)
            {
                case "priority":
                    res = NEMX_Utils.GetMessagePriorityString((int)val);
                    break;
                case "importance":
                    res = NEMX_Utils.GetMessageImportanceString((int)val);
                    break;
                case "sensitivity":
                    res = NEMX_Utils.GetMessageSensitivityString((int)val);
                    break;
                case "unmodified":
                    res = !((bool)val);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Picks the display value in order: the extender registered for this node's PluginId, then
        /// CreateNewPropertyValue, then the raw value. A null from either converter is treated as
        /// "not handled", so a converter cannot produce a null display value on purpose. For
        /// example, "priority" with no extender becomes the string from
        /// NEMX_Utils.GetMessagePriorityString.
        /// </summary>
        protected override UtilsLib.PropertyUtils.PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object newVal = null;

            IPropertyExtender propertyExtender = PropertyExtenderMap.GetPropertyExtender(PluginId);
            if (propertyExtender != null)
            {
                newVal = propertyExtender.CreatePropertySpecVal(propertyName, category, val);
            }

            if (newVal == null)
            {
                newVal = CreateNewPropertyValue(propertyName, category, val);
            }

            if (newVal == null)
                newVal = val;

            string cat = category;
            categoriesMap.TryGetValue(propertyName, out cat);

            return base.CreatePropertySpec(propertyName, cat, newVal);
        }

        /// <summary>
        /// Each case casts stream.Value to the field's type, so a value of another type throws
        /// InvalidCastException. Date streams arrive as DateTimeCaster and are converted through
        /// that type's explicit conversion. Any name not listed here goes to the base class.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                case "creation_date":
                    creationDate = (DateTime)((DateTimeCaster)stream.Value);
                    break;
                case "encrypted":
                    encrypted = (bool)stream.Value;
                    break;
                case "from":
                    // A null becomes empty because string.Intern throws ArgumentNullException on
                    // null. Non-null values are interned so that equal strings repeated across
                    // many messages share one instance.
                    from = (string)stream.Value;
                    if (from == null)
                        from = string.Empty;
                    else
                        from = string.Intern(from);
                    break;
                case "sender_addr_type":
                    sender_addr_type = (string)stream.Value;
                    if (sender_addr_type == null)
                        sender_addr_type = string.Empty;
                    else
                        sender_addr_type = string.Intern(sender_addr_type);
                    break;
                case "from_me":
                    fromMe = (bool)stream.Value;
                    break;
                case "has_attachments":
                    hasAttachments = (bool)stream.Value;
                    break;
                case "had_attachments":
                    hadAttachments = (bool)stream.Value;
                    break;
                case "importance":
                    importance = (int)stream.Value;
                    break;
                case "internet_message_id":
                    // Stored as received with no null check, so InternetMessageId can return null.
                    internetMessageId = (string)stream.Value;
                    break;
                case "message_class":
                    // Like the fields above, a null value is stored as empty, since string.Intern
                    // throws on null.
                    messageClass = string.Intern((string)stream.Value ?? string.Empty);
                    break;
                case "message_size":
                    messageSize = (int)stream.Value;
                    break;
                case "modification_date":
                    modificationDate = (DateTime)((DateTimeCaster)stream.Value);
                    break;
                case "priority":
                    priority = (int)stream.Value;
                    break;
                case "read":
                    read = (bool)stream.Value;
                    break;
                case "reply_requested":
                    replyRequested = (bool)stream.Value;
                    break;
                case "sensitivity":
                    sensitivity = (int)stream.Value;
                    break;
                case "soft_deleted":
                    softDeleted = (bool)stream.Value;
                    break;
                case "is_flaged":
                    isFalged = (bool)stream.Value;
                    break;
                case "unmodified":
                    unmodified = (bool)stream.Value;
                    break;
                case "send_date":
                    sentDate = (DateTime)((DateTimeCaster)stream.Value);
                    break;
                case "received_date":
                    receivedDate = (DateTime)((DateTimeCaster)stream.Value);
                    break;
                case "deleted_date":
                    deletedDate = (DateTime)((DateTimeCaster)stream.Value);
                    break;
                case "aux_info":
                    // Like internetMessageId, stored without a null check, so AuxInfo may be null.
                    auxInfo = (string)stream.Value;
                    break;
                case "to":
                    to = (string)stream.Value;
                    if (to == null)
                        to = string.Empty;
                    else
                        to = string.Intern(to);
                    break;
                case "grp_to":
                    // The three group-recipient strings are stored as received and may be null.
                    to_with_groups = (string)stream.Value;
                    break;
                case "grp_cc":
                    cc_with_groups = (string)stream.Value;
                    break;
                case "grp_bcc":
                    bcc_with_groups = (string)stream.Value;
                    break;
                case "subject":
                    // Subject is made non-null but not interned, unlike the sender and recipient
                    // fields.
                    subject = (string)stream.Value;
                    if (subject == null)
                        subject = string.Empty;
                    break;
                case "sender_email":
                    senderEmail = (string)stream.Value;
                    if (senderEmail == null)
                        senderEmail = string.Empty;
                    else
                        senderEmail = string.Intern(senderEmail);
                    break;
                case "sender_name":
                    senderName = (string)stream.Value;
                    if (senderName == null)
                        senderName = string.Empty;
                    else
                        senderName = string.Intern(senderName);
                    break;
                case "represent_sender_email":
                    representSenderEmail = (string)stream.Value;
                    if (representSenderEmail == null)
                        representSenderEmail = string.Empty;
                    break;
                case "represent_sender_name":
                    representSenderName = (string)stream.Value;
                    if (representSenderName == null)
                        representSenderName = string.Empty;
                    break;
                case "attachments_count":
                    // Unboxes to int and then widens to int?, so a null stream value throws here
                    // instead of leaving the count null.
                    attachmentsCount = (int)stream.Value;
                    break;
                case "has_unicode_rfc":
                    has_unicode_rfc = (bool)stream.Value;
                    break;
                case "item_class":
                    itemClass = (Names.ItemClass)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public override Color Color
        {
            get
            {
                // A soft-deleted message that is not indexed takes the configured deleted-item
                // color; every other message keeps the base color.
                if (SoftDeleted && !ItemIndexed)
                    return P2CModel.Model.Model.MainModel.Config.DeletedItemColor;
                return base.Color;
            }
        }

        public override void Dispose()
        {
            // The base is disposed first, then the string fields are released. After Dispose the
            // string properties return null, while flags, numbers and dates keep their values.
            base.Dispose();
            from = null;
            internetMessageId = null;
            messageClass = null;
            auxInfo = null;
            to = null;
            senderEmail = null;
            senderName = null;
            sender_addr_type = null;
            representSenderEmail = null;
            representSenderName = null;
            to_with_groups = null;
            cc_with_groups = null;
            bcc_with_groups = null;
            subject = null;
        }

        public DateTime CreationDate { get { return creationDate; } }
        public bool Encrypted { get { return encrypted; } }
        public string From { get { return from; } }
        public string Sender_addr_type { get { return sender_addr_type; } }
        public bool FromMe { get { return fromMe; } }
        public bool HasAttachments { get { return hasAttachments; } }
        public bool HadAttachments { get { return hadAttachments; } }
        public int Importance { get { return importance; } }
        public string InternetMessageId { get { return internetMessageId; } }
        public string MessageClass { get { return messageClass; } }
        public Names.ItemClass ItemClass { get { return itemClass; } }
        public int MessageSize { get { return messageSize; } }
        public DateTime ModificationDate { get { return modificationDate; } }
        public int Priority { get { return priority; } }
        public bool Read { get { return read; } }
        public bool ReplyRequested { get { return replyRequested; } }
        public int Sensitivity { get { return sensitivity; } }
        public bool SoftDeleted { get { return softDeleted; } }
        public bool IsFlaged { get { return isFalged; } }
        public bool Unmodified { get { return unmodified; } }
        public string AuxInfo { get { return auxInfo; } }
        public string To { get { return to; } }
        public string ToWithGroups { get { return to_with_groups; } }
        public string CcWithGroups { get { return cc_with_groups; } }
        public string BccWithGroups { get { return bcc_with_groups; } }
        public string RepresentSenderEmail { get { return representSenderEmail; } }
        public string RepresentSenderName { get { return representSenderName; } }
        public string SenderEmail { get { return senderEmail; } }
        public string SenderName { get { return senderName; } }
        public int? AttachmentsCount { get { return attachmentsCount; } }
        public DateTime SentDate { get { return sentDate; } }
        public DateTime ReceivedDate { get { return receivedDate; } }
        public DateTime DeletedDate { get { return deletedDate; } }
        public string Subject { get { return subject; } }
        public bool HasUnicodeRFC { get { return has_unicode_rfc; } }
        /// <summary>
        /// Reports whether the base node has finished reading its children.
        /// </summary>
        public bool IsReaded { get { return NodesReaded; } }

        // ----------------------------------------------------------------------
        // dorlafen.Interfaces.IEmailMessage Members
        //
        public IRecipients Recipients
        {
            // Null while no reader exists. The cast holds because CreateReader only creates
            // NEMX_MessageNodeReader. Before ReadNodes runs, the reader's slots are still null
            // too.
            get { return reader == null ? null : ((NEMX_MessageNodeReader)reader).Recipients; }
        }

        public IBody Header
        {
            get { return reader == null ? null : ((NEMX_MessageNodeReader)reader).Header; }
        }
        public IBodies Bodies
        {
            get { return reader == null ? null : ((NEMX_MessageNodeReader)reader).Bodies; }
        }

        // ----------------------------------------------------------------------
        public NEMX_AttachmentsNode Attachments
        {
            get { return reader == null ? null : ((NEMX_MessageNodeReader)reader).Attachments; }
        }

        /// <summary>
        /// Коллекция вложенных сообщений.
        /// </summary>
        public INodeCollection AttachedMessages
        {
            // Returns the reader's collection, empty but non-null once a reader exists.
            get { return reader == null ? null : ((NEMX_MessageNodeReader)reader).AttachedMessages; }
        }

        /// <summary>
        /// attachedMessageSelected is read twice, so a subscriber removed on another thread between the check and the
        /// call can still be invoked, or attachedMessageSelected can be null at the call.
        /// </summary>
        internal void OnAttachedMessageSelected(NEMX_MessageNode attachedMessage)
        {
            if (attachedMessageSelected != null)
                attachedMessageSelected(attachedMessage);
        }

        internal void SetMessageAsContainer()
        {
            // Idempotent: only the first call sets the flag and tells the parent through OnInsert.
            // The cast requires a non-null parent to be a BaseContainerNode, or it throws
            // InvalidCastException.
            if (!isContainer)
            {
                isContainer = true;
                if (Parent != null)
                    ((BaseContainerNode)Parent).OnInsert(this);
            }
        }

        public void SetParentMessageAsContainer()
        {
            // Does nothing unless the parent is itself a message. The parent is marked as a
            // container before its event fires, so handlers already see IsContainer as true; the
            // handlers receive this nested message.
            NEMX_MessageNode nemxNode = Parent as NEMX_MessageNode;
            if (nemxNode != null)
            {
                nemxNode.SetMessageAsContainer();
                nemxNode.OnAttachedMessageSelected(this);
            }
        }
    } // class NEMX_MessageNode
} // namespace P2CModel.Nodes.Storage.NEMX
