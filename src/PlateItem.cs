/*
 * Marked obsolete with the error flag set, so any use of PlateItem fails to compile.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete("Plates are no longer created with this item. Please refer DragAndDropItem and PlateCell.", true)]
public class PlateItem : DragAndDropItem {}
