/*
 * The identity of an object that a script defines: the name its type gives, the name it is known
 * by, and a description.
 */
namespace RALDAREN.Scripting {
	public interface IScriptable {
		string BaseScriptName { get; }

		string ScriptName { get; set; }

		string ScriptDescription { get; set; }
	}
}
