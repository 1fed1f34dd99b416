/*
 * Builds and keeps one grid row for a model node. The constructor creates a row from the column
 * generator's table, fills every cell with a DataValue wrapper, tidies string cells and subscribes
 * to the node's dispose, check-change and detection events. Model events may arrive off the UI
 * thread, so handlers update the row data and then queue grid redraws through BeginInvoke. Mouse,
 * key and selection handlers pass user actions to the model or the explorer manager, build context
 * menus and copy selected rows. Close unhooks the events, releases the storage node reference and
 * disposes the row, after which most fields are null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using P2CModel.NodesLogic;
using System.Data;
using Elegant.Grid;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls.ContentViewers;
using UtilsLib.Generic;
using System.Diagnostics.CodeAnalysis;
using P2CModel.Nodes.Storage;
using UtilsLib.Utills;
using dorlafen.Interfaces;

namespace CommanderControlLib.NodeControls.GridControls {
	
	/// <summary>
	/// Базовый класс для всех элементов(строк) в Grid
	/// </summary>
	public class BaseGridItem :IMultiSelectProvider {
		// Ссылка на родительский объект
		protected P2CModel.NodesLogic.INode node;
		// Ссылка на parrent как на StorageNode
		protected P2CModel.NodesLogic.StorageNode storageNode;
		// Ссылка на parrent как на DetectingNode
		protected P2CModel.NodesLogic.IDetectingNode detectingNode;

		/// <summary>
		/// Supplies the DataTable, the grid and the column definitions; several methods cast it to
		/// BaseGridColumnsGenerator, so the generator passed in must be of that type.
		/// </summary>
		protected IGridColumnsGenerator columnsGenerator;
		
		/// <summary>
		/// Данные о текущей строке таблицы
		/// </summary>
		protected SafeDataRow row;
		/// <summary>
		/// Taken from an IGridNode in the constructor; FillData and FillDetectInfo choose their
		/// branch by whether it is null, wrapping every stored value through it when present and
		/// storing raw values otherwise.
		/// </summary>
		protected ISortingValueCreator sortingValueCreator;
		/// <summary>
		/// Results of `as` casts in the constructor; each is null when the node does not implement
		/// that interface, and Close clears them.
		/// </summary>
		protected IGridNode gridNode;
		protected IIndexedItemNode indexedItemNode;
		protected IIndexedFolderNode indexedFolderNode;

		/// <summary>
		/// Индекс иконки для текущей строки таблицы
		/// </summary>
		protected int imageIndex;
		/// <summary>
		/// Static initializer, so the icon lookup for "folderstorage" runs once for the type rather
		/// than once per row.
		/// </summary>
		static protected int folderStorageIndex = Common.ImageKeeper.GetIconIndex("folderstorage");
		/// <summary>
		/// Объект для синхронизации потоков
		/// </summary>
		protected readonly object sync = new object();
		/// <summary>
		/// Shared gate for check updates: true lets node_CheckChange update the row, and
		/// OnChangeCheck sets it false while it pushes a user click into the model, so the
		/// CheckChange events raised back by the node are ignored. The bool is boxed in ObjectRef
		/// so that it can serve as a lock object.
		/// </summary>
		protected readonly ObjectRef<bool> syncNeedCheckChangeUpdate = new ObjectRef<bool>(true);

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="node">Привязка к родительскому элементу</param>
		/// <param name="columnsGenerator">Класс обобщитель столбцов</param>
		public BaseGridItem(INode node, IGridColumnsGenerator columnsGenerator) {
			this.node = node;
			this.indexedItemNode = node as IIndexedItemNode;
			this.indexedFolderNode = node as IIndexedFolderNode;
			this.columnsGenerator = columnsGenerator;
			// A fresh row from the generator's table; it is filled by FillData below.
			row = new SafeDataRow(columnsGenerator.Table.NewRow(), true);
			// Initial icon; FillDetectInfo recomputes it from IconName once detection yields
			// types.
			imageIndex = Common.ImageKeeper.GetIconIndex(this.node.IconName);
			// Добавляем в мапу Node-GridItem
			this.columnsGenerator.AddToMap(this);

			// Если это сканирующий Node то ссылка
			this.detectingNode = this.node as IDetectingNode;
			// Если это Grid Node то ссылка
			this.gridNode = this.node as IGridNode;
			// Must be set before FillData runs at the end of the constructor, because FillData
			// picks its branch from it.
			if (gridNode != null) {
				// Создатель значения для сортировки? по умолчанию нету
				this.sortingValueCreator = gridNode.SortingValueCreator;
			}
			// Created before FillData, which stores this same instance in the check column when
			// that column exists.
			checkDataValue = new DataValue(this, true);

			// Установить нужные столбцы?
			BaseGridColumnsGenerator gen = (BaseGridColumnsGenerator)this.columnsGenerator;
			// Overwrites the true values set by the field initializers; FillData and
			// FillDetectInfo read these flags, so they must be set before FillData is called.
			this.hasColumnCheck = gen.Columns.Contains(gen.columnCheck);
			this.hasColumnStorageFolder = gen.Columns.Contains(gen.columnStorageFolder);
			this.hasColumnType = gen.Columns.Contains(gen.columnType);
			
			// Если это сущность Storage Node (записанная на диск) то обновить ссылку?
			this.storageNode = this.node as StorageNode;
			if (storageNode != null) {
				// Balanced by FreeForCleaning in Close.
				storageNode.AddRef();
			}
			// Order matters: DoCosmetic works on the strings FillData just stored, and Hook comes
			// last so that events reach only a fully populated row.
			FillData();
			DoCosmetic();
			Hook();
		}

		/// <summary>
		/// Ссылка на родительскую ноду
		/// </summary>
		public INode Node {
			get { return this.node; }
		}

		/// <summary>
		/// Обобщитель столбцов
		/// </summary>
		public IGridColumnsGenerator ColumnsGenerator {
			get { return this.columnsGenerator; }
		}

		/// <summary>
		/// Строка
		/// </summary>
		public System.Data.DataRow Row {
			get { return this.row; }
		}

		/// <summary>
		/// The same object is placed in the row's check cell, so setting its Data in
		/// Inv_node_CheckChange changes the cell without writing to the row again.
		/// </summary>
		protected DataValue checkDataValue;

		protected bool hasColumnCheck = true;
		protected bool hasColumnStorageFolder = true;
		protected bool hasColumnType = true;

		/// <summary>
		/// Данные о проверке, индекс 0 столбца таблицы
		/// </summary>
		public DataValue CheckDataValue {
			get { return this.checkDataValue; }
		}

		/// <summary>
		/// Косметика
		/// </summary>
		protected virtual void DoCosmetic() {
			// Changes only cells whose DataValue.Data is a string; values produced by
			// sortingValueCreator are left as they are unless they are strings.
			foreach (object o in this.row.ItemArray) {
				DataValue dv = o as DataValue;
				if (dv != null) {
					string s = dv.Data as string;
					if (s != null) {
						dv.Data = StringUtils.ReplaceCarret(s);
					}
				}
			}
		}

		/// <summary>
		/// Подключиться к нужным событиям
		/// </summary>
		public virtual void Hook() {
			// Unhook removes these same handlers; removing through new delegate instances works
			// because delegates compare by target and method.
			this.node.Disposed += new ICallDisposableDelegate(node_Disposed);
			if (detectingNode != null) {
				this.detectingNode.Detected += new DetectedDelegate(detectingNode_Detected);
			}
			this.node.CheckChange += new CheckChangedDelegate(node_CheckChange);
		}

		/// <summary>
		/// Отключиться от событий
		/// </summary>
		public virtual void Unhook() {
			// The null check on node makes a second call do nothing, which matters because both
			// node_Disposed and Close call this.
			lock (this.sync) {
				if (this.node != null) {
					this.node.Disposed -= new ICallDisposableDelegate(node_Disposed);
					if (this.detectingNode != null) {
						this.detectingNode.Detected -= new DetectedDelegate(detectingNode_Detected);
						this.detectingNode = null;
					}
					this.node.CheckChange -= new CheckChangedDelegate(node_CheckChange);
					this.node = null;
				}
			}
		}

		/// <summary>
		/// Делать действия при входе в ноду
		/// </summary>
		/// <param name="view">Представление</param>
		protected void DoEnter(Views.BaseView view) {
			// Acts only on container nodes and only when the view and its DocumentContainer exist:
			// it focuses that container, turns on advanced reading if the node supports it, then
			// opens the node's URL there.
			if (this.node.IsContainer && view != null && view.DocumentContainer != null) {
				Common.ExplorerManager.OnSetContentToFocus(view.DocumentContainer);
				if (node is IAdvancedReading) {
					((IAdvancedReading)this.node).SetAdvancedReading();
				}
				view.DocumentContainer.SafeOpenURL(this.node.URL, false);
			}
		}

		/// <summary>
		/// Закрыть объект
		/// </summary>
		public void Close() {
			// Unhook also locks sync; Monitor locks are reentrant, so the nested lock on the same
			// thread does not block.
			lock (this.sync) {
				Unhook();
				if (this.storageNode != null) {
					this.storageNode.FreeForCleaning();
					this.storageNode = null;
				}
				this.columnsGenerator = null;
				this.sortingValueCreator = null;
				this.gridNode = null;
				this.indexedItemNode = null;
				this.indexedFolderNode = null;
				this.row.Dispose();
				this.row = null;
			}
		}
		
		/// <summary>
		/// Делать действия при выборе ноды
		/// </summary>
		/// <param name="sender">отправитель</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnSelected(object sender, EventArgs e) {
			Common.ExplorerManager.OnNodeSelected(this.node);
		}

		/// <summary>
		/// Действия при нажатии мыши
		/// </summary>
		/// <param name="cell">ячейка</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnMouseDown(Cell cell, MouseEventArgs e)
		{
			// Toggles the check only for a left press inside the checkbox area of a cell in the
			// check column; clicks elsewhere in that cell do nothing.
			lock (this.sync)
			{
				if (e.Button == MouseButtons.Left &&
					this.columnsGenerator != null && this.columnsGenerator.Grid != null)
				{
					BaseGridColumnsGenerator gc = (BaseGridColumnsGenerator)this.columnsGenerator;
				if (cell != null && cell.Column == gc.columnCheck &&	CheckBoxContentViewer.InCheckBox(cell, e.Location))
					OnChangeCheck((DataValue)cell.DataValue);
				}
			}
		}

		/// <summary>
		/// Действия при отпускании мыши
		/// </summary>
		/// <param name="cell">ячейка</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnMouseUp(Cell cell, MouseEventArgs e) {
			lock (this.sync) {
				// Right-button release opens the context menu, provided the generator and its grid
				// still exist (both are cleared after Close).
				if (e.Button == MouseButtons.Right &&
					this.columnsGenerator != null && this.columnsGenerator.Grid != null) {
					ShowContextMenu(e);
				}
			}
		}

		/// <summary>
		/// Sets the gate and EnableCheck to false so that echoes of this change are dropped by
		/// node_CheckChange, writes the new state to the cell (any state other than Unchecked,
		/// including indeterminate, gives true), pushes it into the model through UpdateChecks,
		/// then refreshes the grid if the check column header's state changed from the parent's
		/// CheckState.
		/// </summary>
		protected virtual void OnChangeCheck(DataValue dataValue, P2CModel.NodesLogic.NodeCheckState state) {
			BaseGridColumnsGenerator gc = (BaseGridColumnsGenerator)this.columnsGenerator;
			try {
				lock (syncNeedCheckChangeUpdate) {
					if (!syncNeedCheckChangeUpdate.Value) {
						return;
					}
					syncNeedCheckChangeUpdate.Value = false;
				}
				gc.EnableCheck = false;
				dataValue.Data = (state != P2CModel.NodesLogic.NodeCheckState.Unchecked);
				((P2CModel.NodesLogic.BaseContainerNode)this.node).UpdateChecks((bool)dataValue.Data);
				if (gc.columnCheck.UpdateCheckState(this.Node.Parent.CheckState)) {
					gc.Grid.Refresh();
				}
			}
			finally {
				// Runs on every exit from the try, including an exception from UpdateChecks, so
				// that check events from the node are accepted again.
				gc.EnableCheck = true;
				lock (syncNeedCheckChangeUpdate) {
					syncNeedCheckChangeUpdate.Value = true;
				}
			}
		}

		/// <summary>
		/// Инвертирование выбранного
		/// </summary>
		/// <param name="dataValue"></param>
		protected virtual void OnChangeCheck(DataValue dataValue) {
			// Inverts the current cell value: true leads to Unchecked, false to Checked.
			var val = !(bool)dataValue.Data;
			OnChangeCheck(dataValue, val ? P2CModel.NodesLogic.NodeCheckState.Checked : P2CModel.NodesLogic.NodeCheckState.Unchecked);
		}

		/// <summary>
		/// При согажатии мыши (2 раза)
		/// </summary>
		/// <param name="sender">отправитель</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnDoubleClick(object sender, EventArgs e) {
			// A sender that is not a BaseView becomes null, and DoEnter then does nothing.
			DoEnter(sender as Views.BaseView);
		}

		/// <summary>
		/// Действия при отпускании клавиши
		/// </summary>
		/// <param name="sender">отправитель</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnKeyUp(object sender, KeyEventArgs e) {
			// Enter key behaves like a double-click; other keys are ignored.
			if (e.KeyData == Keys.Return) {
				DoEnter(sender as Views.BaseView);
			}
		}

		/// <summary>
		/// Изменени отображения ячейки с числом?
		/// </summary>
		/// <param name="sender">отправитель</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnModifyCellDisplayValue(object sender, CellDataEventArgs e) {
			// Unwraps DataValue and then IValueKeeper to reach the raw value; only integer types
			// are reformatted with separators, and any other value keeps the grid's default text.
			object val = e.Cell.DataValue;
			DataValue dataValue = e.Cell.DataValue as DataValue;
			if (dataValue != null) {
				val = dataValue.Data;
				IValueKeeper vk = val as IValueKeeper;
				if (vk != null) {
					val = vk.Value;
				}
			}
			if (NumberWithSeparator.IsIntegerType(val.GetType())) {
				e.NewValue = NumberWithSeparator.Convert(val);
			}
		}

		/// <summary>
		/// Действия по измнению?
		/// </summary>
		/// <param name="sender">отправитель</param>
		/// <param name="e">аргументы события</param>
		public virtual void OnModifyCellStyle(object sender, ModifyCellStyleEventArgs e) {
			// Passes false so that the node's own colors are applied.
			OnModifyCellStyle(sender, e, false);
		}

		/// <summary>
		/// Действия по измнению?
		/// </summary>
		/// <param name="sender">отправитель</param>
		/// <param name="e">аргументы события</param>
		/// <param name="colorChanged">сработало ли событие</param>
		protected void OnModifyCellStyle(object sender, ModifyCellStyleEventArgs e, bool colorChanged) {
			// The icon is drawn only in the column the generator names as ImageColumn.
			if (e.Cell.Column.DataPropertyName == this.columnsGenerator.ImageColumn) {
				e.Style.LeftImageIndex = this.imageIndex;
			}
			TextCellStyle tcs = e.Style as TextCellStyle;
			if (tcs != null) {
				tcs.TextFont = Common.UpdateFont(tcs.TextFont);
			}
			// Foreground and background come from the node for both normal and hovered states; an
			// invalid extension then replaces both backgrounds with the configured color.
			if (!colorChanged) {
				TextCellStyle tc = e.Style as TextCellStyle;
				if (tc != null && this.node != null) {
					tc.TextColor = this.node.Color;
					tc.HoveredTextColor = this.node.Color;
					tc.BackgroundColor = this.node.BackgroundColor;
					tc.HoveredBackgroundColor = this.node.BackgroundColor;
					if (!IsExtensionValid()) {
						var col = Common.Config.InvalidExtensionItemColor;
						tc.BackgroundColor = col;
						tc.HoveredBackgroundColor = col;
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when extension checking is turned on in the model config and the node
		/// is a DetectingFileNode that reports an invalid extension; every other node counts as
		/// valid.
		/// </summary>
		protected virtual bool IsExtensionValid() {
			if (P2CModel.Model.Model.MainModel.Config.UseExtensionChecker) {
				var detFile = this.node as DetectingFileNode;
				if (detFile != null && !detFile.IsExtensionValid) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Показать контекстное меню
		/// </summary>
		/// <param name="e">аргументы события</param>
		protected void ShowContextMenu(MouseEventArgs e) {
			// With exactly one selected row the node's own menu is used; any other count, zero
			// included, uses the parent's menu in multi-select mode with this item as provider.
			// Either way a Copy item is appended and the menu is shown at the mouse position
			// converted to screen coordinates.
			ContextMenuStrip cms = null;
			IContextMenu cm;
			if (this.columnsGenerator.Grid.SelectedDataSourceItems.Length == 1) {
				cm = MainFactory.CreateContextMenu(this.node);
				if (cm != null) {
					cms = cm.ContextMenu;
					// The separator goes in only when the node's menu already has items, so an
					// empty menu does not start with a separator above Copy.
					if (cms.Items.Count != 0) {
						cms.Items.Add(new ToolStripSeparator());
					}
				}
			}
			else {
				cm = MainFactory.CreateContextMenu(this.node.Parent);
				if (cm != null) {
					cm.MultiSelectProvider = this;
					DefaultContextMenu dcm = cm as DefaultContextMenu;
					if (dcm != null) {
						dcm.CheckMenus();
					}
					cms = new ContextMenuStrip();
					ToolStripItem[] items = cm.MultiSelectItems;
					if (items != null) {
						cms.Items.AddRange(items);
					}
				}
			}
			DefaultContextMenu lDcm = cm as DefaultContextMenu;
			if (lDcm != null) {
				lDcm.Owner = this;
			}
			// Fallback so that Copy is still offered when no menu could be created.
			if (cms == null) {
				cms = new ContextMenuStrip();
			}
			cms.Items.Add(new ToolStripMenuItem(Common.ResourceManager.GetHeader("GridView.menuItemCopy"), Common.ImageKeeper.GetImage("copy"), OnCopyLines));
			cms.Show(this.columnsGenerator.Grid.PointToScreen(e.Location));
		}

		/// <summary>
		/// Writes one line per selected row: the ToString of each visible column's cell with
		/// trailing NUL characters trimmed, each followed by a tab, and then CRLF. Two visible
		/// cells "a" and "b" give "a\tb\t\r\n". Errors go to the explorer manager.
		/// </summary>
		public void OnCopyLines(object sender, EventArgs e) {
			try {
				StringBuilder str = new StringBuilder();
				foreach (var a in this.columnsGenerator.Grid.SelectedDataSourceItems) {
					DataRowView drw = a as DataRowView;
					if (drw != null) {
						foreach (Elegant.Grid.Column co in this.columnsGenerator.Grid.Columns) {
							if (co.Visible) {
								str.Append(drw.Row[co.DataPropertyName].ToString().TrimEnd(new[] { '\0' }));
								str.Append("\t");
							}
						}
						str.Append("\r\n");
					}
				}
				Clipboard.SetDataObject(str.ToString());
			}
			catch (Exception ex) {
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		/// <summary>
		/// Заполнение данных
		/// </summary>
		protected virtual void FillData() {
			// Does nothing once Close has disposed and nulled the row.
			if (row == null) {
				return;
			}
			// Первоначальное заполнение данных
			BaseGridColumnsGenerator gc = (BaseGridColumnsGenerator)this.columnsGenerator;
			if (this.sortingValueCreator != null) {
				// Если есть сортировщик то считаем что сортировка не строковая
				for (int i = 0; i < this.row.ItemArray.Length; i++) {
					// Every cell first gets a placeholder DataValue, so columns without specific
					// data still hold a DataValue; DoCosmetic, the casts in FillDetectInfo and
					// SelectedNodes depend on that.
					this.row[i] = new DataValue(this, this.sortingValueCreator.CreateSortingValue(""));
				}
				this.row[gc.DataColumnName] = new DataValue(this, this.sortingValueCreator.CreateSortingValue(this.node.Name));
				if (hasColumnType) {
					this.row[gc.DataColumnType] = new DataValue(this, this.sortingValueCreator.CreateSortingValue(""));
					// The malware column is optional and is filled only together with the type
					// column.
					if (gc.DataColumnMalware != null) {
						this.row[gc.DataColumnMalware] = new DataValue(this, this.sortingValueCreator.CreateSortingValue(""));
					}
				}
				if (hasColumnStorageFolder) {
					this.row[gc.dataColumnStorageFolder] = new DataValue(this, this.sortingValueCreator.CreateSortingValue(false));
				}
			}
			else {
				for (int i = 0; i < this.row.ItemArray.Length; i++) {
					this.row[i] = new DataValue(this, "");
				}
				this.row[gc.DataColumnName] = new DataValue(this, this.node.Name);
				if (hasColumnType) {
					this.row[gc.DataColumnType] = new DataValue(this, "");
					if (gc.DataColumnMalware != null) {
						this.row[gc.DataColumnMalware] = new DataValue(this, "");
					}
				}
				if (hasColumnStorageFolder) {
					this.row[gc.dataColumnStorageFolder] = new DataValue(this, false);
				}
			}
			// Puts the shared checkDataValue into the check column, seeded from the node's current
			// check state.
			if (hasColumnCheck) {
				checkDataValue.Data = this.node.IsChecked;
				this.row[gc.dataColumnCheck] = checkDataValue;
			}
			// A node that was detected before this row existed gets its detection columns and
			// thumbnail here, because the Detected event has already been raised for it.
			if (detectingNode != null && detectingNode.IsDetected) {
				FillDetectInfo();
				if (detectingNode.HasThumbnail) {
					Common.ExplorerManager.OnAddThumbnail(this.detectingNode);
				}
			}
		}

		/// <summary>
		/// Only detaches from the events; the row and the storage reference stay until Close.
		/// </summary>
		protected virtual void node_Disposed(ICallDisposable node) {
			Unhook();
		}

		/// <summary>
		/// Dropped while OnChangeCheck is updating, or when the grid is gone or checks are
		/// disabled; otherwise it is applied on the grid's UI thread, through BeginInvoke if the
		/// event came from another thread.
		/// </summary>
		protected void node_CheckChange(P2CModel.NodesLogic.NodeCheckState state) {
			lock (this.syncNeedCheckChangeUpdate) {
				if (!this.syncNeedCheckChangeUpdate.Value) {
					return;
				}
			}
			BaseGridColumnsGenerator gc = (BaseGridColumnsGenerator)this.columnsGenerator;
			if (gc.Grid != null && gc.EnableCheck) {
				if (gc.Grid.InvokeRequired) {
					gc.Grid.BeginInvoke(new CheckChangedDelegate(Inv_node_CheckChange), state);
				}
				else {
					Inv_node_CheckChange(state);
				}
			}

		}

		/// <summary>
		/// Runs on the UI thread; exceptions go to the explorer manager.
		/// </summary>
		protected virtual void Inv_node_CheckChange(P2CModel.NodesLogic.NodeCheckState state) {
			try {
				this.checkDataValue.Data = state != P2CModel.NodesLogic.NodeCheckState.Unchecked;
				if (this.columnsGenerator != null && this.ColumnsGenerator.Grid != null) {
					this.ColumnsGenerator.Grid.Invalidate();
				}
			}
			catch (Exception e) {
				Common.ExplorerManager.OnProcessException(e);
			}
		}

		/// <summary>
		/// Under sync, and only while the grid exists, it fills the detection columns on the
		/// calling thread and then queues a repaint on the UI thread; after Close it returns at
		/// once.
		/// </summary>
		protected virtual void detectingNode_Detected(IDetectingNode detectingNode) {
			lock (this.sync) {
				if (this.columnsGenerator != null && this.columnsGenerator.Grid != null) {
					FillDetectInfo();
					this.columnsGenerator.Grid.BeginInvoke(new DetectedDelegate(Inv_detectingNode_Detected), detectingNode);
				}
				else {
					return;
				}
			}
			// Runs outside the lock and uses the node passed to the handler, not the field that
			// Unhook sets to null.
			if (detectingNode.HasThumbnail) {
				Common.ExplorerManager.OnAddThumbnail(detectingNode);
			}
		}

		/// <summary>
		/// Joins StrTypes with ", " and cuts the trailing separator: types PDF and ZIP give "PDF,
		/// ZIP, ", which becomes "PDF, ZIP". An empty list leaves the type, malware and icon
		/// unchanged, but the storage folder cell is still updated.
		/// </summary>
		protected void FillDetectInfo() {
			if (row == null) {
				return;
			}
			BaseGridColumnsGenerator gc = (BaseGridColumnsGenerator)this.columnsGenerator;
			StringBuilder str = new StringBuilder();
			foreach (string s in detectingNode.StrTypes) {
				str.Append(s);
				str.Append(", ");
			}
			if (hasColumnStorageFolder) {
				if (this.sortingValueCreator != null) {
					((DataValue)this.row[gc.dataColumnStorageFolder]).Data = this.sortingValueCreator.CreateSortingValue(this.detectingNode.IsP2cStorage);
				}
				else {
					((DataValue)this.row[gc.dataColumnStorageFolder]).Data = this.detectingNode.IsP2cStorage;
				}
			}
			if (hasColumnType) {
				string s = str.ToString();
				if (s != "") {
					string malware = "";
					// The malware text comes only from a DetectingFileNode; it stays "" for other
					// nodes or when MalwareSuspicious is null.
					DetectingFileNode dNode = this.node as DetectingFileNode;
					if (dNode != null) {
						if (dNode.MalwareSuspicious != null) {
							malware = dNode.MalwareSuspicious;
						}
					}
					imageIndex = Common.ImageKeeper.GetIconIndex(this.node.IconName);
					// Safe because s is non-empty only if at least one ", " was appended.
					s = s.Substring(0, s.Length - 2);
					if (this.sortingValueCreator != null) {
						((DataValue)this.row[gc.DataColumnType]).Data = this.sortingValueCreator.CreateSortingValue(s);
						if (gc.DataColumnMalware != null) {
							((DataValue)this.row[gc.DataColumnMalware]).Data = this.sortingValueCreator.CreateSortingValue(malware);
						}
					}
					else {
						((DataValue)this.row[gc.DataColumnType]).Data = s;
						if (gc.DataColumnMalware != null) {
							((DataValue)this.row[gc.DataColumnMalware]).Data = malware;
						}
					}
				}
			}
		}

		/// <summary>
		/// UI-thread half of detectingNode_Detected: the row data is already filled, so only a
		/// repaint is needed.
		/// </summary>
		protected virtual void Inv_detectingNode_Detected(IDetectingNode detectingNode) {
			try {
				lock (this.sync) {
					if (this.columnsGenerator != null && this.columnsGenerator.Grid != null) {
						this.columnsGenerator.Grid.Invalidate();
					}
				}
			}
			catch (Exception ex) {
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification="By default")]
		public INodeCollection SelectedNodes {
			// Follows the DataValue in column 0 of each selected row back to its grid item's node;
			// it relies on FillData having put a DataValue in every cell. The result is empty when
			// the grid is gone.
			get {
				var coll = new INodeCollection();
				if (columnsGenerator != null && columnsGenerator.Grid != null)
					foreach (object o in this.columnsGenerator.Grid.SelectedDataSourceItems) {
						DataRowView drv = o as DataRowView;
						if (drv != null) {
							coll.Add(((DataValue)drv.Row[0]).GridItem.Node);
						}
					}
				return coll;
			}
		}
	}
}
