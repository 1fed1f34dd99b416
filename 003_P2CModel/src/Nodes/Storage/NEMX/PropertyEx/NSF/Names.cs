namespace P2CModel.Nodes.Storage.NEMX.PropertyEx.NSF
{
    internal static class Names
    {
        /// <summary>
        /// Every key carries the "nsf." prefix, so these names do not clash with property keys from
        /// other message sources in one property bag.
        /// </summary>
        public const string nid					= "nsf.nid";						// идентификатор документа в пределах БД. Может повторяться в разных БД.
        public const string class_name			= "nsf.class";						// Класс документа
        /// <summary>
        /// The iid and oid keys come in file and note pairs; keep each pair together when adding or
        /// renaming keys.
        /// </summary>
        public const string file_iid			= "nsf.file_iid";					// Идентификатор объекта данных БД(LOTUS NOTES\DATA_DATABASE.NSF\INotes4.xfc\iFile)
        public const string note_iid			= "nsf.note_iid";					// номер(id) вложения в БД	
        public const string file_oid			= "nsf.file_oid";
        public const string note_oid			= "nsf.note_oid";
        public const string sequence			= "nsf.sequence";					// количество исправлений сообщения
        /// <summary>
        /// Time keys such as this one go with the value key of the same stem; sequence_time belongs
        /// to sequence.
        /// </summary>
        public const string sequence_time		= "nsf.sequence_time";
        public const string unid				= "nsf.unid";						// Уникальный id документа в пределах БД. Изменяется при перемещении в другую БД.
        public const string principal			= "nsf.principal";					// адрес отправителя / получателя, на который пришел ответ на письмо
        public const string alt_principal		= "nsf.alt_principal";
        public const string language_principal	= "nsf.language_principal";
        public const string delivery_report		= "nsf.delivery_report";			//  подтверждение о доставке отправленного письма
        /// <summary>
        /// The inet_ keys form a set separate from send_to, copy_to and blind_copy_to below;
        /// changing the address keys means changing both sets.
        /// </summary>
        public const string inet_send_to		= "nsf.inet_send_to";				// адресат по Notes - поле не содержит данных не слати
        public const string inet_copy_to		= "nsf.inet_copy_to";				// адрес для Notes-копии
        public const string inet_blind_copy_to	= "nsf.inet_blind_copy_to";			// адрес для Notes_скрытой копии
        public const string storage_to			= "nsf.storage_to";					// в какое хранилище переадресовывают сообщение. Данных нет, читать по записям с пометкой о переадресации
        public const string mime_mail_header_charset = "nsf.mime_mail_header_charset";
        public const string original_modification_time = "nsf.original_modification_time";
        public const string mime_version		= "nsf.mime_version";				// не подходит по обозначению. (Реально выводит содержимое важности ( в заголовке письма) по xml тегами  для письма которое  ОТ НАС ПОЙДЕТ, а для входящего - вставляет информацию о чел, кудаотправляли.
        public const string note_has_native_mime = "nsf.note_has_native_mime";
        public const string mailer				= "nsf.mailer";
        public const string message_id			= "nsf.message_id";
        public const string inet_from			= "nsf.inet_from";					// поле отправителя, если посылали от другого адреса
        public const string posted_date			= "nsf.posted_date";				// дата публикации - может никогда не совпадать с добавлением в ящик (право выставляется настройкой сервера),писалось вручную – в остальных – авто
        public const string recipients			= "nsf.recipients";					// адрес получателя, записанный тут будет где-то дублироваться, вдруг тени
        public const string update_by			= "nsf.update_by";
        public const string form				= "nsf.form";						// из строки можно узнать почему не нужно обобщ. поле типа "note_body_data" - заранее известно, что в письме НЕТ вложений и форвадов. его не будет в линках
        public const string from				= "nsf.from";						// просто текст, обраб слеш 2 равно
        public const string alt_from			= "nsf.alt_from";					// отправители внутренней почты
        public const string use_applet			= "nsf.use_applet";
        public const string sign				= "nsf.sign";
        public const string encrypt				= "nsf.encrypt";
        public const string send_to				= "nsf.send_to";					// просто текст
        public const string copy_to				= "nsf.copy_to";					// просто текст
        public const string blind_copy_to		= "nsf.blind_copy_to";				// просто текст
        public const string subject				= "nsf.subject";					// тема
        public const string importance			= "nsf.importance";					// не всегда отбражает в учет приоритет
        /// <summary>
        /// The enter_ keys mirror send_to, copy_to and blind_copy_to as a third set of address
        /// fields.
        /// </summary>
        public const string enter_send_to		= "nsf.enter_send_to";				// не зафиксирован отправитель - нет данных
        public const string enter_copy_to		= "nsf.enter_copy_to";				// не фиксируется получатель копии - нет данных
        public const string enter_blind_copy_to	= "nsf.enter_blind_copy_to";
        /// <summary>
        /// The key values are the lookup strings, so changing any of them detaches data already
        /// stored under the old key.
        /// </summary>
        public const string added_to_file_time	= "nsf.added_to_file_time";			// дата добавления письма(без времени)
    }
}
