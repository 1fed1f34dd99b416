namespace RennoVia.Controls.HexView
{
	/// <exclude/>
	public delegate void HexPosChangingEvent(int oldPos,int newPos);
}
