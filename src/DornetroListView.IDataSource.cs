public partial class DornetroListView {
	/// <summary>One row's data; each column renderer casts it to its own row type.</summary>
	public interface IDataSource {
	}
}
