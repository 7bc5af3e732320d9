/*
 * Run builds a ColumnMapping.ReportBuilder from two UiText strings, invokes it with a third, then
 * waits for a console line.
 */
namespace App.Grid
{
	using System;

	public static class Program
	{
		public static void Run()
		{
			string target = UiText.GY();
			string first = UiText.Gy();
			string second = UiText.BQ();
			ColumnMapping.ReportBuilder job = new ColumnMapping.ReportBuilder(first, second);
			job.B().A(target);
			job.C();
			Console.ReadLine();
		}
	}
}
