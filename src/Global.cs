/// <summary>
/// Lazily created singleton holding the scene name that Loading opens.
/// </summary>
public class Global {
	private static Global instance = null;
	
	public string loadName ;

	public static Global GetInstance() {
		if(instance == null) {
			instance = new Global();
		}
		return instance;
	}
}
