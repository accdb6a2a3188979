/*
 * Shows an open-file dialog and loads the chosen file into a RichTextBox, or reads a file's text
 * without touching any editor. Both paths pick a reader in the same order: a rich text extension
 * goes through RichTextBox.LoadFile, a known suffix goes through
 * FileContentReader.ReadFileFromDataFolder, and anything else is read as plain text.
 */
using System;
using System.Text;
using System.Windows.Forms;

internal sealed class FileDialogLoader
{
	private FileDialogLoader()
	{
	}

	public static bool ShowOpenDialogAndLoad(RichTextBox editor, bool forOriginal)
	{
		string fileName = "";
		bool loaded = false;
		OpenFileDialog dialog = null;
		// The catch also covers LoadFileIntoEditor, so a file that fails to load shows its message
		// and leaves loaded false, because the assignment after the call is skipped.
		try
		{
			dialog = new OpenFileDialog();
			dialog.Filter = ResourceText.GetString(56816);
			dialog.Title = forOriginal ? StringTable.PassThrough(StringTable.Text036) : StringTable.PassThrough(StringTable.Text037);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				fileName = dialog.FileName;
				if (fileName != "")
				{
					LoadFileIntoEditor(editor, fileName);
					loaded = true;
				}
			}
		}
		catch (Exception ex)
		{
			CharClassifier.ShowMessage(ex.Message);
		}
		finally
		{
			if (dialog != null)
			{
				dialog.Dispose();
			}
		}
		return loaded;
	}

	/// <summary>
	/// The order of checks decides the reader: rich text extension first, then known suffixes, then
	/// plain text. A null result leaves the editor text unchanged.
	/// </summary>
	public static void LoadFileIntoEditor(RichTextBox editor, string path)
	{
		bool isRichText = FileContentReader.HasRichTextExtension(path);
		if (isRichText)
		{
			editor.LoadFile(path);
			return;
		}
		bool isKnown = FileContentReader.EndsWithAnyKnownSuffix(path);
		if (isKnown)
		{
			string dataText = FileContentReader.ReadFileFromDataFolder(path);
			if (dataText != null)
			{
				editor.Text = dataText;
			}
			return;
		}
		string text = FileContentReader.ReadFileText(path);
		if (text != null)
		{
			editor.Text = text;
		}
	}

	/// <summary>
	/// Unlike LoadFileIntoEditor, this returns "" in place of a null reader result, and has no
	/// catch, so load errors reach the caller.
	/// </summary>
	public static string ReadFileText(string path)
	{
		string result = "";
		if (FileContentReader.HasRichTextExtension(path))
		{
			RichTextBox box = null;
			try
			{
				// A hidden, throwaway box converts rich text to plain text; the finally disposes
				// it even when LoadFile throws.
				box = new RichTextBox();
				box.LoadFile(path);
				string boxText = box.Text;
				if (boxText != null)
				{
					result = boxText;
				}
			}
			finally
			{
				if (box != null)
				{
					box.Dispose();
				}
			}
			return result;
		}
		if (FileContentReader.EndsWithAnyKnownSuffix(path))
		{
			string dataText = FileContentReader.ReadFileFromDataFolder(path);
			if (dataText != null)
			{
				result = dataText;
			}
			return result;
		}
		string text = FileContentReader.ReadFileText(path);
		if (text != null)
		{
			result = text;
		}
		return result;
	}
}
