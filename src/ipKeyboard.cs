using UnityEngine;

/// <summary>
/// The phone's on-screen keyboard for a TField: update() copies what is typed into the field and
/// performs its action when the keyboard is closed with Done. Where there is no such keyboard
/// (desktop), keys come through Canvas.onKeyPressed instead.
/// </summary>
public class ipKeyboard
{
	private static TouchScreenKeyboard tk;

	private static TField tf;

	public static void openKeyBoard(TField field)
	{
		if (!TouchScreenKeyboard.isSupported)
		{
			return;
		}
		tf = field;
		TouchScreenKeyboardType type = (field.inputType == TField.INPUT_TYPE_NUMERIC) ? TouchScreenKeyboardType.NumberPad : TouchScreenKeyboardType.Default;
		tk = TouchScreenKeyboard.Open(field.getText(), type, false, false, field.inputType == TField.INPUT_TYPE_PASSWORD);
	}

	public static void close()
	{
		if (tk != null)
		{
			tk.active = false;
		}
		tk = null;
		tf = null;
	}

	public static void update()
	{
		if (tk == null || tf == null)
		{
			return;
		}
		if (tk.text != tf.getText())
		{
			tf.setText(tk.text);
		}
		if (tk.done || tk.wasCanceled || !tk.active)
		{
			TField field = tf;
			bool done = tk.done && !tk.wasCanceled;
			tk = null;
			tf = null;
			if (done && field.action != null)
			{
				field.action.perform();
			}
		}
	}
}
