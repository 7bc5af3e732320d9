namespace Analysis
{
	using App.Grid;

	/// <summary>
	/// Whoever starts a session in the workspace and is handed the finished finder once there are
	/// duplicate groups.
	/// </summary>
	public interface DataProvider
	{
		void Attach(DuplicateFinder finder);
	}
}
