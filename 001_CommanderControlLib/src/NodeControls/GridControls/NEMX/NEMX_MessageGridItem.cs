/*
 * Turns one message node into a grid row and styles its cells. FillData first blanks every cell,
 * then writes the message's fields into the columns whose indices come from the folder column
 * generator. OnModifyCellStyle sets the font weight from the message's read state and takes the
 * colors from the node. The casts require the node to be an NEMX_MessageNode and the generator an
 * NEMX_FolderGridColumnsGenerator; any other type throws InvalidCastException.
 */
using System;
using Elegant.Grid;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;

using System.Drawing;


namespace CommanderControlLib.NodeControls.GridControls.NEMX
{
	public class NEMX_MessageGridItem : BaseGridItem
	{
		#region Constructors
		
		public NEMX_MessageGridItem( INode node, IGridColumnsGenerator columnsGenerator )
			: base( node, columnsGenerator )
		{
			
		}
		
		#endregion
		
		#region Fill data
		
		protected override void FillData()
		{
			NEMX_FolderGridColumnsGenerator gen = ( NEMX_FolderGridColumnsGenerator )this.columnsGenerator;
			NEMX_MessageNode messageNode = ( NEMX_MessageNode )this.node;
			
			// Every cell starts as an empty-string value, so any column not assigned below shows
			// blank rather than holding no value.
			for( int i = 0; i < row.ItemArray.Length; i++ )
			{
				row[ i ] = new DataValue( this, "" );
			}
			
			// Only the sign of Priority counts: for example, 3 maps to High, 0 to Normal and -1 to
			// Low.
			string priority = strPriorityNormal;
			if( messageNode.Priority > 0 )
			{
				priority = strPriorityHigh;
			}
			else
				if( messageNode.Priority < 0 )
			{
				priority = strPriorityLow;
			}

			// The check cell's value is also kept in checkDataValue.
			row[ gen.DataColumnCheck ] = checkDataValue = new DataValue( this, node.IsChecked );
			row[ gen.DataColumnPriority ] = new DataValue( this, priority );
			row[ gen.DataColumnMessageClass ] = new DataValue( this, messageNode.MessageClass );
			// The Flag column shows whether the message is soft-deleted, not a follow-up flag.
			row[ gen.DataColumnFlag ] = new DataValue( this, messageNode.SoftDeleted ? strYes : strNo );
			row[ gen.DataColumnAttach ] = new DataValue( this, messageNode.HasAttachments ? strYes : strNo );
			row[ gen.DataColumnSubject ] = new DataValue( this, messageNode.Subject );
			row[ gen.DataColumnFrom ] = new DataValue( this, messageNode.From );
			row[ gen.DataColumnTo ] = new DataValue( this, messageNode.To );
			row[ gen.DataColumnCreated ] = new DateTimeValue( this, GetDateTime( messageNode.CreationDate ) );
			row[ gen.DataColumnSent ] = new DateTimeValue( this, GetDateTime( messageNode.SentDate ) );
			row[ gen.DataColumnReceived ] = new DateTimeValue( this, GetDateTime( messageNode.ReceivedDate ) );
			row[ gen.DataColumnLastModified ] = new DateTimeValue( this, GetDateTime( messageNode.ModificationDate ) );
			row[ gen.DataColumnDeleted ] = new DateTimeValue( this, GetDateTime( messageNode.DeletedDate ) );
			row[ gen.DataColumnSize ] = new DataValue( this, messageNode.MessageSize );
			row[ gen.DataColumnInfo ] = new DataValue( this, messageNode.AuxInfo );
		}
		
		/// <summary>
		/// DateTime.MinValue marks an unset date and becomes "", so the cell shows empty; returning
		/// object lets either the date or the string be passed to DateTimeValue.
		/// </summary>
		private object GetDateTime( DateTime dateTime )
		{
			if( dateTime != DateTime.MinValue )
			{
				return dateTime;
			}
			
			return "";
		}
		
		#endregion
		
		#region OnModifyCellStyle
		
		public override void OnModifyCellStyle( Object sender, ModifyCellStyleEventArgs e )
		{
			TextCellStyle cellStyle = e.Style as TextCellStyle;
			if( cellStyle != null && node != null )
			{
				NEMX_MessageNode messageNode = ( NEMX_MessageNode )this.node;

				// Unread messages are drawn bold. Each call builds a new Font from the current one
				// with the chosen style.
				if( !messageNode.Read )
				{
					cellStyle.TextFont = new Font( cellStyle.TextFont, FontStyle.Bold );
				}
				else
				{
					cellStyle.TextFont = new Font( cellStyle.TextFont, FontStyle.Regular );
				}
				cellStyle.TextFont = Common.UpdateFont( cellStyle.TextFont );
				
				cellStyle.TextTrimming = System.Drawing.StringTrimming.None;
				
				if( node != null )
				{
					// The hovered colors are set to the same node colors, so hovering doesn't
					// change how the row looks.
					cellStyle.TextColor = node.Color;
					cellStyle.HoveredTextColor = node.Color;
					cellStyle.BackgroundColor = node.BackgroundColor;
					cellStyle.HoveredBackgroundColor = node.BackgroundColor;
				}
			}
		}
		
		#endregion
		
		#region Static fields
		
		/// <summary>
		/// These localized strings are looked up once per class, not per row, and every item shares
		/// them.
		/// </summary>
		private static string strPriorityHigh	= Common.ResourceManager.GetHeader( "Properties.NEMX.priority.High" );
		private static string strPriorityNormal	= Common.ResourceManager.GetHeader( "Properties.NEMX.priority.Normal" );
		private static string strPriorityLow	= Common.ResourceManager.GetHeader( "Properties.NEMX.priority.Low" );

		private static string strYes = Common.ResourceManager.GetHeader( "Yes" );
		private static string strNo = Common.ResourceManager.GetHeader( "No" );
		
		#endregion
	}
}
