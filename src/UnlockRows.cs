/*
 * A serializable row of unlock tiles, which the menu indexes by column.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UnlockRows
{
	public List<UnlockTile> rowNav = new List<UnlockTile>();
}
