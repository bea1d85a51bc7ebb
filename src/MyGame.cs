/*
 * Keeps points and player names in a form that is not their plain text: a '$' mark, then each
 * character's code shifted by its position as four hex digits. The output holds no '#', so the
 * records that GameControl joins with '#' stay apart. Text without the mark, such as the "0" the
 * scripts start a score from, reads back as it is.
 */
using System;
using System.Text;

public static class MyGame {

	public static string write(string text) {
		var code = new StringBuilder("$");
		for(int i = 0; i < text.Length; i++)
			code.Append(((text[i] + 7 * (i + 1)) & 0xFFFF).ToString("X4"));
		return code.ToString();
	}

	public static string read(string code) {
		if(string.IsNullOrEmpty(code) || code[0] != '$')
			return code;
		var text = new StringBuilder();
		for(int i = 0; 1 + 4 * i + 4 <= code.Length; i++)
			text.Append((char)((Convert.ToInt32(code.Substring(1 + 4 * i, 4), 16) - 7 * (i + 1)) & 0xFFFF));
		return text.ToString();
	}
}
