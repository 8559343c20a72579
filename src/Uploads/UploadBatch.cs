/*
 * Holds one upload batch's item and result lists with its descriptive fields, all set by the
 * constructor and left public for callers to change.
 */
namespace Uploads
{
internal class UploadBatch
{
public System.Collections.Generic.List<MCqrgGDKhy5l6QBfqW.UploadItem> Items;
public System.Collections.Generic.List<b.UploadResult> Results;
public string Key;
public string Label;
public bool IsEnabled;
public string Path;
public int Count;
public string Title;
public string Owner;

/// <summary>
/// Keeps both lists by reference without copying or null checks, so later changes by the caller
/// show here.
/// </summary>
public UploadBatch(System.Collections.Generic.List<MCqrgGDKhy5l6QBfqW.UploadItem> uploadingItems, System.Collections.Generic.List<b.UploadResult> uploadingResults, string key, string label, bool isEnabled, string path, int count, string title, string owner)
{
Items = uploadingItems;
Results = uploadingResults;
Key = key;
Label = label;
IsEnabled = isEnabled;
Path = path;
Count = count;
Title = title;
Owner = owner;
}
}
}
