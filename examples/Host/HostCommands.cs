// The host's commands, one a line (see README.md): what the player or the board would do, the
// frames that pass, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Reads command lines, splits each into tokens and dispatches on the first one, reporting any
/// exception as a line starting with "!" so the run goes on. Paths and arguments are resolved by
/// reflection over the two assemblies below, and results stored by "new" can be passed to later
/// commands as "$name".
/// </summary>
public class HostCommands
{
	/// <summary>
	/// Finds every member, whatever its access or whether it is static; Reachable then decides
	/// which ones may be used.
	/// </summary>
	const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	/// <summary>
	/// Index 1 must stay the engine's assembly, since Reachable compares against it; FindType
	/// searches in this order, so a game type wins a name clash.
	/// </summary>
	static readonly Assembly[] assemblies = { typeof(Singleton).Assembly, typeof(GameObject).Assembly };

	/// <summary>
	/// Keys keep their leading "$", because Resolve and Parse look up the token as written, e.g.
	/// "new $tile Foo" stores under "$tile".
	/// </summary>
	readonly Dictionary<string, object> variables = new Dictionary<string, object>();
	readonly TextWriter output;

	public HostCommands(TextWriter _output) { output = _output; }

	// Runs commands until quit or the end; false after quit
	public bool Run(TextReader _input)
	{
		string lLine;
		while ((lLine = _input.ReadLine()) != null)
			if (!Execute(lLine)) return false;
		return true;
	}

	public bool Execute(string _line)
	{
		List<string> lArgs = Tokens(_line.Trim());
		// Blank lines and lines starting with "#" are skipped without being echoed.
		if (lArgs.Count == 0 || lArgs[0].StartsWith("#")) return true;
		output.WriteLine("> " + _line.Trim());
		try
		{
			switch (lArgs[0])
			{
				case "quit": return false;
				case "frames":
					// The first argument is the frame count and the optional second is the seconds
					// per frame, e.g. "frames 50" steps 50 times at 0.02, one second in all; a
					// missing count throws and is reported below.
					for (int i = int.Parse(lArgs[1]); i > 0; i--)
						EngineLoop.Step(lArgs.Count > 2 ? float.Parse(lArgs[2], CultureInfo.InvariantCulture) : 0.02f);
					break;
				case "call": Call(lArgs[1], lArgs.Skip(2).ToList()); break;
				case "set": Set(lArgs[1], lArgs[2]); break;
				case "new":
					// "Type.Method" or "$var.Method": what the method returns, e.g. an item made by Construct
					variables[lArgs[1]] = lArgs[2].Contains('.') ? Call(lArgs[2], lArgs.Skip(3).ToList()) : New(FindType(lArgs[2]), lArgs.Skip(3).ToList());
					break;
				case "click": Click(lArgs[1]); break;
				case "show": Show(lArgs[1]); break;
				case "wait": Wait(lArgs[1]); break;
				default: output.WriteLine("unknown command " + lArgs[0]); break;
			}
		}
		catch (Exception e)
		{
			// Constructors and property getters invoked by reflection wrap what they throw;
			// unwrapping shows the game's own exception.
			if (e is TargetInvocationException) e = e.InnerException;
			output.WriteLine(string.Format("! {0}: {1}", e.GetType().Name, e.Message));
		}
		// Only "quit" ends the run: a failed command has already been reported.
		return true;
	}

	/// <summary>
	/// Splits on spaces outside double quotes; quotes only toggle and are dropped, and lAny lets ""
	/// give an empty token, e.g. set $a.name "two words" gives three tokens.
	/// </summary>
	static List<string> Tokens(string _line)
	{
		var lTokens = new List<string>();
		var lToken = new StringBuilder();
		bool lQuoted = false, lAny = false;
		// The added space flushes the last token.
		foreach (char lC in _line + " ")
		{
			if (lC == '"') { lQuoted = !lQuoted; lAny = true; }
			else if (lC == ' ' && !lQuoted)
			{
				if (lAny) lTokens.Add(lToken.ToString());
				lToken.Clear();
				lAny = false;
			}
			else { lToken.Append(lC); lAny = true; }
		}
		return lTokens;
	}

	static Type FindType(string _name)
	{
		// Null when no type matches; a short name matches before a full name only by the order
		// types come in.
		return assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == _name || t.FullName == _name);
	}

	// "Type", "$var" or a scene path, then members down to the last one, which is returned by name
	object Resolve(string _path, out Type _type, out string _member)
	{
		// The last part is handed back unread; e.g. for "$item.Construct" the loop stops at once
		// and the item's type and "Construct" are returned.
		string[] lParts = _path.Split('.');
		_member = lParts[lParts.Length - 1];
		object lTarget = null;
		_type = null;
		// A first part that is neither a variable nor a type is a root path in the scene.
		if (lParts[0].StartsWith("$")) lTarget = variables[lParts[0]];
		else if ((_type = FindType(lParts[0])) == null) lTarget = HostScene.Find(lParts[0]);
		for (int i = 1; i < lParts.Length; i++)
		{
			Type lType = lTarget?.GetType() ?? _type;
			bool lStatic = lTarget == null;
			// With no static member of that name, the path means an instance: "LevelManager.limit"
			// reads the scene's LevelManager.
			if (lStatic && !lType.GetMember(lParts[i], ANY).Any(m => IsStatic(m)))
			{
				// An instance member of a scene type: the scene's object of that type
				lTarget = SceneObject(lType);
				if (lTarget == null) throw new InvalidOperationException("no " + lType.Name + " in the scene");
			}
			if (i == lParts.Length - 1) break;
			// Intermediate parts are read here, so "$list.0.name" takes item 0 of a list first.
			lTarget = Value(lTarget, lTarget?.GetType() ?? lType, lParts[i]);
			_type = null;
		}
		// The caller gets the final object's runtime type, or the static type when the path stayed
		// static.
		_type = lTarget?.GetType() ?? _type;
		return lTarget;
	}

	// A field or property by name, or an item of a list by its number
	static object Value(object _target, Type _type, string _name)
	{
		// Only a numeric name on a list target reads an item; an index out of range throws.
		if (_target is System.Collections.IList lList && int.TryParse(_name, out int lIndex)) return lList[lIndex];
		// First throws when nothing has this name; a property is checked by its getter.
		MemberInfo lMember = _type.GetMember(_name, ANY).First();
		if (!Reachable(lMember is PropertyInfo lP ? lP.GetMethod : lMember)) throw new MemberAccessException(_name + " is not public");
		return lMember is FieldInfo lF ? lF.GetValue(_target) : ((PropertyInfo)lMember).GetValue(_target);
	}

	// A stand-in's non-public members are for the tests alone: a paid purchase is one of them
	static bool Reachable(MemberInfo _m)
	{
		// A property with no accessor arrives as null and is refused; members declared outside the
		// engine's assembly pass whatever their access.
		return _m != null && (_m.DeclaringType.Assembly != assemblies[1] || (_m is FieldInfo lF ? lF.IsPublic : ((MethodBase)_m).IsPublic));
	}

	// The scene's first object of that type
	static Object SceneObject(Type _type)
	{
		// FindObjectsOfTypeAll includes inactive objects, so a hidden window's component is found
		// too.
		return Resources.FindObjectsOfTypeAll<Object>().FirstOrDefault(o => _type.IsInstanceOfType(o));
	}

	static bool IsStatic(MemberInfo _m)
	{
		// Anything other than a field, property or method counts as an instance member.
		return _m is FieldInfo lF ? lF.IsStatic : _m is PropertyInfo lP ? lP.GetMethod.IsStatic : _m is MethodInfo lM && lM.IsStatic;
	}

	object Call(string _path, List<string> _args)
	{
		object lTarget = Resolve(_path, out Type lType, out string lName);
		// Overloads are tried in reflection order and the first whose parameters Bind accepts is
		// invoked.
		foreach (MethodInfo lMethod in lType.GetMethods(ANY).Where(m => m.Name == lName && Reachable(m)))
		{
			object[] lValues = Bind(lMethod.GetParameters(), _args);
			if (lValues == null) continue;
			// DoNotWrapExceptions lets the game's exception reach Execute as thrown.
			object lResult = lMethod.Invoke(lMethod.IsStatic ? null : lTarget, BindingFlags.DoNotWrapExceptions, null, lValues, null);
			// Only a non-void result is echoed, with "= ".
			if (lMethod.ReturnType != typeof(void)) output.WriteLine("= " + Describe(lResult));
			return lResult;
		}
		throw new MissingMethodException(lType.Name, lName);
	}

	object New(Type _type, List<string> _args)
	{
		// A type with no declared constructor, such as a plain struct, has none here and ends in
		// MissingMethodException.
		foreach (ConstructorInfo lCtor in _type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(Reachable))
		{
			object[] lValues = Bind(lCtor.GetParameters(), _args);
			if (lValues != null) return lCtor.Invoke(lValues);
		}
		throw new MissingMethodException(_type.Name, "constructor");
	}

	void Set(string _path, string _value)
	{
		object lTarget = Resolve(_path, out Type lType, out string lName);
		MemberInfo lMember = lType.GetMember(lName, ANY).First();
		// A property is checked by its setter, so a read-only one is refused as not public.
		if (!Reachable(lMember is PropertyInfo lP ? lP.SetMethod : lMember)) throw new MemberAccessException(lName + " is not public");
		if (lMember is FieldInfo lF) lF.SetValue(lTarget, Parse(_value, lF.FieldType));
		else ((PropertyInfo)lMember).SetValue(lTarget, Parse(_value, ((PropertyInfo)lMember).PropertyType));
	}

	// The arguments parsed to the parameters, defaults for the ones left out; null if they don't fit
	object[] Bind(ParameterInfo[] _params, List<string> _args)
	{
		// Too many arguments, or a left-out parameter with no default, means no fit: e.g. (int a,
		// int b = 2) with "5" binds to 5 and 2.
		if (_args.Count > _params.Length || _params.Skip(_args.Count).Any(p => !p.HasDefaultValue)) return null;
		try { return _params.Select((p, i) => i < _args.Count ? Parse(_args[i], p.ParameterType) : p.DefaultValue).ToArray(); }
		catch (Exception e) when (!(e is MemberAccessException)) { return null; }
	}

	object Parse(string _text, Type _type)
	{
		if (_text.StartsWith("$"))
		{
			// An unknown name throws here, which Bind treats as no fit.
			object lValue = variables[_text];
			// A product reaches the game only from the store, which answers unpaid: the host hands none on
			if (lValue is UnityEngine.Purchasing.Product) throw new MemberAccessException("a product comes only from the store");
			if (_type.IsInstanceOfType(lValue)) return lValue;
			// A variable of the wrong type rejects the overload rather than being converted.
			throw new FormatException(_text);
		}
		if (_text == "null") return null;
		if (_type == typeof(string)) return _text;
		if (_type.IsEnum) return Enum.Parse(_type, _text);
		if (_type == typeof(Type)) return FindType(_text) ?? throw new FormatException(_text);
		// An action: a command line that runs when the action is invoked
		if (_type == typeof(UnityAction)) return new UnityAction(() => { List<string> lArgs = Tokens(_text); Call(lArgs[0], lArgs.Skip(1).ToList()); });
		// A vector or colour: its numbers split by commas
		if (_type.IsValueType && !_type.IsPrimitive && _text.Contains(','))
			return Activator.CreateInstance(_type, _text.Split(',').Select(s => (object)float.Parse(s, CultureInfo.InvariantCulture)).ToArray());
		if (_type.IsArray)
			return _text.Split(',').Select(s => Parse(s, _type.GetElementType())).ToArray().ToTypedArray(_type.GetElementType());
		if (_type == typeof(GameObject)) return HostScene.Find(_text) ?? throw new FormatException(_text);
		// The path must lead to an object that has that component, otherwise the argument does not
		// fit.
		if (typeof(Component).IsAssignableFrom(_type)) return HostScene.Find(_text)?.GetComponent(_type) ?? throw new FormatException(_text);
		// Numbers and bools go through the invariant culture, so "0.5" works whatever the
		// machine's locale.
		return Convert.ChangeType(_text, _type, CultureInfo.InvariantCulture);
	}

	void Click(string _path)
	{
		GameObject lGo = HostScene.Find(_path);
		Button lButton = lGo ? lGo.GetComponent<Button>() : null;
		// A missing, inactive or non-interactable button is reported instead of pressed, as a
		// player could not press it.
		if (!lButton) output.WriteLine("no button " + _path);
		else if (!lButton.IsActive() || !lButton.IsInteractable()) output.WriteLine("not clickable: " + _path);
		else lButton.onClick.Invoke();
	}

	// Up to five seconds, until a flag that another thread sets is true
	void Wait(string _what)
	{
		object lTarget = Resolve(_what, out Type lOwner, out string lName);
		// The target is resolved once but the flag is re-read every 10 ms, up to 500 times; a
		// timeout prints nothing, and a non-bool member throws.
		for (int i = 0; i < 500 && !(bool)Value(lTarget, lOwner, lName); i++) System.Threading.Thread.Sleep(10);
	}

	void Show(string _what)
	{
		if (_what.Contains('.'))
		{
			// A value: "show Type.member" or "show $var.member"
			object lTarget = Resolve(_what, out Type lOwner, out string lName);
			output.WriteLine("= " + Describe(Value(lTarget, lOwner, lName)));
			return;
		}
		GameObject lGo = HostScene.Find(_what);
		Type lType = lGo ? null : FindType(_what);
		// A type name stands for its first scene object, which must be a component.
		if (!lGo && lType != null) lGo = (SceneObject(lType) as Component)?.gameObject;
		if (!lGo) output.WriteLine("nothing named " + _what);
		else if (!lGo.activeInHierarchy) output.WriteLine(lGo.name + " (hidden)");
		else ShowTree(lGo.transform, 0);
	}

	// The active tree: names, texts, sprites, colours, fill, buttons and scroll positions
	void ShowTree(Transform _t, int _depth)
	{
		// Two spaces of indent per level.
		var lLine = new StringBuilder(new string(' ', _depth * 2) + _t.name);
		foreach (Component lC in _t.GetComponents<Component>())
		{
			// Newlines are escaped so each object stays on one output line.
			if (lC is Text lText) lLine.Append(" \"" + lText.text.Replace("\n", "\\n") + "\"");
			if (lC is Image lImage)
			{
				if (lImage.sprite) lLine.Append(" sprite=" + lImage.sprite.name);
				// Fill, colour and button state are printed only when they differ from the plain
				// state.
				if (lImage.fillAmount != 1f) lLine.Append(" fill=" + lImage.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
			}
			if (lC is Graphic lGraphic && lGraphic.color != Color.white) lLine.Append(" color=" + lGraphic.color);
			if (lC is Button lButton) lLine.Append(lButton.IsInteractable() && lButton.enabled ? " [button]" : " [button off]");
			if (lC is ScrollRect lScroll) lLine.Append(" scroll=" + lScroll.verticalNormalizedPosition.ToString("0.###", CultureInfo.InvariantCulture));
		}
		output.WriteLine(lLine);
		foreach (Transform lChild in _t)
			if (lChild.gameObject.activeSelf) ShowTree(lChild, _depth + 1);
	}

	static string Describe(object _value)
	{
		// Collections other than strings are joined item by item, e.g. an int[] {1, 2} gives "1,
		// 2".
		if (_value is System.Collections.IEnumerable lList && !(_value is string))
			return string.Join(", ", lList.Cast<object>().Select(Describe));
		return _value == null ? "null" : Convert.ToString(_value, CultureInfo.InvariantCulture);
	}
}

static class ArrayExtensions
{
	/// <summary>
	/// Copies boxed items into an array of the element type; Array.Copy throws if an item is not of
	/// that type.
	/// </summary>
	public static Array ToTypedArray(this object[] _items, Type _element)
	{
		Array lArray = Array.CreateInstance(_element, _items.Length);
		Array.Copy(_items, lArray, _items.Length);
		return lArray;
	}
}
