#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;

#endregion

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
	#region Class ReflectionHelper

	// ReSharper disable CheckNamespace
	/// <summary>
	/// Provides additional reflection-related functions.
	/// </summary>
	public static class ReflectionHelper
	{
		#region Methods

		/// <summary>
		/// Uses reflection to locate the specified field <paramref name="name"/>.
		/// </summary>
		/// <param name="type">The type containing the field.</param>
		/// <param name="name">Name of the field to locate.</param>
		/// <param name="bindingFlags">binding flags</param>
		/// <returns>The specified <see cref="FieldInfo"/>, or null if it doesn't exist.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		public static FieldInfo FindField(this Type type, string name, BindingFlags bindingFlags)
		{
			// A null type ends the base-type walk, so the search reaches System.Object and then
			// returns null instead of throwing.
			if (type == null)
			{
				return null;
			}

			// Type.GetField does not return private fields declared on base types, so each base
			// type is searched in turn until a match is found.
			FieldInfo fieldInfo = type.GetField(name, bindingFlags);
			if ((fieldInfo == null) && (type.BaseType != null))
			{
				return FindField(type.BaseType, name, bindingFlags);
			}

			return fieldInfo;
		}

		/// <summary>
		/// Gets the property path of the item specified in the expression.
		/// </summary>
		/// <typeparam name="TItem">The type of the item.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		/// <param name="item">The item.</param>
		/// <param name="expression">The expression.</param>
		/// <returns>THe path of the property.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Required for the ease of use of the generics.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "item", Justification = "Required for the ease of use of the generics.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Required for the ease of use of the generics.")]
		public static string GetPropertyPath<TItem, TResult>(this TItem item, Expression<Func<TItem, TResult>> expression)
		{
			// The item argument only supplies TItem for type inference; its value is never read.
			return GetPropertyPath(expression);
		}

		/// <summary>
		/// Gets the member expression from the expression.
		/// </summary>
		/// <param name="expression">The expression.</param>
		/// <returns>Found member expression.</returns>
		public static MemberExpression GetMemberExpression(Expression expression)
		{
			// A lambda body is accepted either as a plain member access or as a unary node
			// wrapping one, which covers value-type members boxed to object. The unary operand is
			// cast directly, so a unary node around anything other than a member access throws
			// InvalidCastException.
			return (expression as MemberExpression) ?? (((expression as LambdaExpression) != null) ? ((((LambdaExpression) expression).Body as MemberExpression) ?? ((((LambdaExpression) expression).Body as UnaryExpression) != null
				? ((MemberExpression) ((UnaryExpression) ((LambdaExpression) expression).Body).Operand)
				: null)) : null);
		}

		/// <summary>
		/// Gets the property path.
		/// </summary>
		/// <param name="expression">The expression.</param>
		/// <returns>The property path.</returns>
		public static string GetPropertyPath(Expression expression)
		{
			StringBuilder path = new StringBuilder();
			// For x => x.A.B the walk starts at B and moves left through each
			// MemberExpression.Expression until it reaches the parameter, which is not a member
			// access, giving "A.B".
			MemberExpression member = GetMemberExpression(expression);

			while (member != null)
			{
				// Each name is inserted at the front, so the separator goes in only once the path
				// already holds a name; this keeps the path free of a leading or trailing dot.
				if (path.Length > 0) path.Insert(0, string.Empty.Dot());
				path.Insert(0, member.Member.Name);
				member = GetMemberExpression(member.Expression);
			}

			return path.ToString();
		}

		/// <summary>
		/// Gets the name of the property described by the specified lambda expression.
		/// <para>The lambda expression, which has to describe a simple property access.</para>
		/// </summary>
		/// <param name="propertyExpression">The lambda expression describing the property access.</param>
		/// <exception cref="ArgumentNullException"><paramref name="propertyExpression"/> is <see langword="null"/>.</exception>
		/// <returns>
		/// Returns the name of the described property.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		public static string GetPropertyName(LambdaExpression propertyExpression)
		{
			if (propertyExpression == null)
			{
				throw new ArgumentNullException("propertyExpression");
			}

			var memberExpression = propertyExpression.Body as MemberExpression;
			// Only captured-variable access (a member read on a closure constant) yields a name. A
			// null body, a property chain or a parameter access returns null.
			if (memberExpression?.Expression is ConstantExpression == false)
			{
				return null;
			}

			return memberExpression.Member.Name;
		}

		/// <summary>
		/// Gets the name of a property
		/// </summary>
		/// <typeparam name="TValue">The type of the property value.</typeparam>
		/// <param name="selector">A lambda expression representing the property (e.g. () => this.MyProperty)</param>
		/// <exception cref="ArgumentNullException"><paramref name="selector"/> is null.</exception>
		/// <exception cref="InvalidOperationException"><paramref name="selector"/> is not a member expression.</exception>
		/// <returns>The name of the property represented by the lambda expression</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		public static string GetPropertyName<TValue>(Expression<Func<TValue>> selector)
		{
			if (selector == null)
			{
				throw new ArgumentNullException("selector");
			}

			var expression = (LambdaExpression) selector;
			var member = expression.Body;

			// Only a bare member access is accepted; a boxing conversion around the member, as
			// with value types, also ends up here and throws.
			if (member.NodeType != ExpressionType.MemberAccess)
			{
				throw new InvalidOperationException();
			}

			return ((MemberExpression) member).Member.Name;
		}

		/// <summary>
		/// Gets the value of a property.
		/// </summary>
		/// <param name="item">The source object.</param>
		/// <param name="path">The property path.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> or <paramref name="path"/> is null.</exception>
		/// <returns>The value of the property specified by the path.</returns>
		public static object GetPropertyValue(object item, string path)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			Type itemType = item.GetType();

			// Each segment is resolved against the runtime type of the current value, not the
			// declared type, so derived-type properties are reachable.
			foreach (string propertyName in path.Split(new[] {'.'}))
			{
				// Dynamic objects, such as ExpandoObject, have no reflected properties, so the
				// member is read through a C# runtime binder call site instead.
				if (item is IDynamicMetaObjectProvider idmop)
				{
					var csite = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(
						Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
							Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, propertyName, itemType, new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));

					item = csite.Target(csite, idmop);
				}
				else
				{
					PropertyInfo propertyInfo = itemType.GetProperty(propertyName);
					if (propertyInfo == null)
					{
						// The second lookup reaches non-public instance properties. If both
						// lookups fail, propertyInfo is null and the next call throws
						// NullReferenceException.
						propertyInfo = itemType.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic);
					}
					item = propertyInfo.GetValue(item, null);
				}

				// A null anywhere along the path ends the walk and returns null instead of
				// throwing.
				if (item == null)
				{
					break;
				}

				itemType = item.GetType();
			}

			return item;
		}

		/// <summary>
		/// Gets the value of a property (likely to be a IList{T})
		/// </summary>
		/// <param name="item">The source object.</param>
		/// <param name="path">The property path.</param>
		/// <param name="shouldCheckIfCollection">If set to true then the method checks if a property is an index of a collection.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> or <paramref name="path"/> is null.</exception>
		/// <returns>The value of the property specified by the path.</returns>
		public static object GetPropertyValue(object item, string path, bool shouldCheckIfCollection)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			Type itemType = item.GetType();

			foreach (string propertyName in path.Split(new[] {'.'}))
			{
				if (item is IDynamicMetaObjectProvider idmop)
				{
					var csite = System.Runtime.CompilerServices.CallSite<Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(
						Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
							Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, propertyName, itemType, new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));

					item = csite.Target(csite, idmop);
				}
				else if (shouldCheckIfCollection && CheckIfPropertyIsItemFromCollection(propertyName))
				{
					int itemIndex = GetPropertyIndex(propertyName);
					string collectionName = GetPropertyNameBeforeIndex(propertyName);
					item = itemType.GetProperty(collectionName).GetValue(item, null);
					item = ((IList) item)[itemIndex];
				}
				else
				{
					// This overload does not fall back to non-public properties, unlike the one
					// without the collection flag.
					item = itemType.GetProperty(propertyName).GetValue(item, null);
				}

				if (item == null)
				{
					break;
				}

				itemType = item.GetType();
			}

			return item;
		}

		/// <summary>
		/// Sets the value of a property.
		/// </summary>
		/// <param name="item">The source object.</param>
		/// <param name="path">The property path.</param>
		/// <param name="value">The new value of the property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> or <paramref name="path"/> is null.</exception>
		public static void SetPropertyValue(object item, string path, object value)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			Type itemType = item.GetType();
			string[] propertyNames = path.Split(new[] {'.'});

			foreach (string propertyName in propertyNames)
			{
				// The owner of the current segment is kept, because the setter has to be applied
				// to the parent, not to the value just read.
				object lastItem = item;
				PropertyInfo property = itemType.GetProperty(propertyName);
				// The current value is read even for the last segment, before it is overwritten.
				// This means the getter runs, and it must succeed.
				item = property.GetValue(item, null);

				// The match is on the segment text, so a name that repeats the final one earlier
				// in the path, as in "A.B.A", also triggers a set on that earlier owner.
				if (propertyName == propertyNames.Last())
				{
					property.SetValue(lastItem, value, null);
				}

				// If an intermediate value is null, the loop stops and nothing is set.
				if (item == null)
				{
					break;
				}

				itemType = item.GetType();
			}
		}

		/// <summary>
		/// Sets the value of a property.
		/// </summary>
		/// <param name="item">The source object.</param>
		/// <param name="path">The property path.</param>
		/// <param name="value">The new value of the property.</param>
		/// <param name="shouldCheckIfCollection">If set to true then the method checks if a properties is a index of a collection.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> or <paramref name="path"/> is null.</exception>
		public static void SetPropertyValue(object item, string path, object value, bool shouldCheckIfCollection)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			Type itemType = item.GetType();
			string[] propertyNames = path.Split(new[] {'.'});

			foreach (string propertyName in propertyNames)
			{
				object lastItem = item;
				PropertyInfo property = null;

				// For an indexed last segment, the property found is the collection property
				// itself, so the value is stored in the list element rather than through the
				// property setter.
				if (shouldCheckIfCollection && CheckIfPropertyIsItemFromCollection(propertyName))
				{
					int itemIndex = GetPropertyIndex(propertyName);
					string collectionName = GetPropertyNameBeforeIndex(propertyName);
					property = itemType.GetProperty(collectionName);
					item = property.GetValue(item, null);
					if (propertyName == propertyNames.Last())
					{
						((IList) item)[itemIndex] = value;
					}
					item = ((IList) item)[itemIndex];
				}
				else
				{
					property = itemType.GetProperty(propertyName);
					item = property.GetValue(item, null);
				}

				if (propertyName == propertyNames.Last() && !(shouldCheckIfCollection && CheckIfPropertyIsItemFromCollection(propertyName)))
				{
					property.SetValue(lastItem, value, null);
				}

				if (item == null)
				{
					break;
				}

				itemType = item.GetType();
			}
		}

		/// <summary>
		/// Returns the PropertyInfo of the last segment reached. If a value along the path is null,
		/// the walk stops there, and the property of that segment is returned instead.
		/// </summary>
		public static PropertyInfo GetPropertyInfo(object item, string path)
		{
			ValidationHelper.IsNotNull(item, "item", Component.Infrastructure, "{0FC7A173-9BA5-4FC4-9585-3D882B75DC5F}");
			ValidationHelper.IsNotNull(path, "path", Component.Infrastructure, "{5D368B84-680A-4B4A-ABE5-B26611526126}");

			Type itemType = item.GetType();
			PropertyInfo prop = null;

			foreach (string propertyName in path.Split(new[] { '.' }))
			{
				prop = itemType.GetProperty(propertyName);
				item = prop.GetValue(item, null);

				if (item == null)
				{
					break;
				}

				itemType = item.GetType();
			}

			return prop;
		}

		/// <summary>
		/// Checks the object to see whether it has a method with the specified name
		/// </summary>
		/// <param name="item">The object to check</param>
		/// <param name="methodName">The method name to look for</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> or <paramref name="methodName"/> is null.</exception>
		/// <returns>
		/// true if the method exists, false if not
		/// </returns>
		public static bool HasMethod(this object item, string methodName)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (methodName == null)
			{
				throw new ArgumentNullException("methodName");
			}

			// Overloaded names are matched by name alone, so any overload counts.
			return item.GetType().GetMethods().Any(m => m.Name == methodName);
		}

		/// <summary>
		/// Executes the method described by the specified method name.
		/// </summary>
		/// <param name="item">The object containing the method.</param>
		/// <param name="methodName">The name of the method.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns> result of the method</returns>
		public static object CallMethod(this object item, string methodName, params object[] parameters)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (methodName == null)
			{
				throw new ArgumentNullException("methodName");
			}

			var method = item.GetType().GetMethod(methodName);

			if (method == null)
			{
				throw new InvalidOperationException("Method " + methodName + " not found.");
			}

			// Invoke requires null or an empty array for parameterless methods, so any arguments
			// passed are discarded.
			if (method.GetParameters().Length == 0)
			{
				parameters = null;
			}

			return method.Invoke(item, parameters);
		}

	    /// <summary>
		/// Executes the method described by the specified method name.
		/// </summary>
		/// <param name="item">The object containing the method.</param>
		/// <param name="methodName">The name of the method.</param>
		/// <param name="flags">method flags</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns> result of the method</returns>
		public static object CallMethod(this object item, string methodName, BindingFlags flags, params object[] parameters)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (methodName == null)
			{
				throw new ArgumentNullException("methodName");
			}

			// The first non-generic method with an exact, case-sensitive name match wins;
			// overloads are not distinguished by argument types.
			var method = item.GetType().GetMethods(flags)
				.FirstOrDefault(m => string.Equals(m.Name, methodName, StringComparison.Ordinal) && !m.IsGenericMethod);

			if (method == null)
			{
				throw new InvalidOperationException("Method " + methodName + " not found.");
			}

			if (method.GetParameters().Length == 0)
			{
				parameters = null;
			}

			return method.Invoke(item, parameters);
		}

		/// <summary>
		/// Collects the names of the public properties of an interface.
		/// </summary>
		public static IList<string> GetInterfacePropertyNames<T>(bool includeBaseInterfaces)
		{
			Type interfaceType = typeof(T);

			if (!interfaceType.IsInterface)
			{
				throw new InvalidOperationException("T must be an interface".Dot());
			}

			var propertyNames = new List<string>();
			CollectPropertyNames(interfaceType, includeBaseInterfaces, propertyNames);
			return propertyNames;
		}

		/// <summary>
		/// Gathers the names of the properties of a given type in the specified sink.
		/// </summary>
		private static void CollectPropertyNames(Type type, bool includeBaseInterfaces, List<string> sink)
		{
			// Properties inherited from base interfaces are not returned by GetProperties on an
			// interface type, so they are collected through GetInterfaces.
			sink.AddRange(type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(p => p.Name));

			if (includeBaseInterfaces)
			{
				// GetInterfaces already returns every inherited interface, and each one recurses
				// again, so names from deeper bases can be added more than once.
				foreach (Type baseType in type.GetInterfaces())
				{
					CollectPropertyNames(baseType, true, sink);
				}
			}
		}

		/// <summary>
		/// Checks if a property is obtained from a collection (indices)
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>
		/// True if property is an index item and false if not.
		/// </returns>
		private static bool CheckIfPropertyIsItemFromCollection(string propertyName)
		{
			// A match anywhere in the segment counts, e.g. "Items[3]"; only non-negative digit
			// indexes qualify.
			string itemIndexPattern = "\\[\\d+\\]";
			return Regex.IsMatch(propertyName, itemIndexPattern);
		}

		/// <summary>
		/// Gets the property index.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Property index.</returns>
		private static int GetPropertyIndex(string propertyName)
		{
			string itemIndexPattern = "\\[(\\d+)\\]";
			// Only the first bracketed index is used, so "Grid[1][2]" yields 1.
			return int.Parse(Regex.Match(propertyName, itemIndexPattern).Groups[1].Value);
		}

		/// <summary>
		/// Gets the name of the property before index.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Name of the property before the index.</returns>
		private static string GetPropertyNameBeforeIndex(string propertyName)
		{
			int indexPositionInPropertyName = propertyName.IndexOf('[');
			return propertyName.Substring(0, indexPositionInPropertyName);
		}

		#endregion
	}

	#endregion

	#region Class ReflectionHelper<T>

	/// <summary>
	/// Generic variant of <see cref="ReflectionHelper"/>.
	/// </summary>
	/// <typeparam name="T">A type the methods provided by this class operate on.</typeparam>
	public static class ReflectionHelper<T>
	{
		/// <summary>
		/// Gets the property info that is described by the given selector.
		/// </summary>
		/// <typeparam name="TValue">The type of the property value.</typeparam>
		/// <param name="selector">A lambda expression that describes the property to access.</param>
		/// <exception cref="ArgumentNullException"><paramref name="selector"/> is null.</exception>
		/// <returns>
		/// The <see cref="PropertyInfo"/> instance describing the referenced property.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		public static PropertyInfo GetProperty<TValue>(Expression<Func<T, TValue>> selector)
		{
			ValidationHelper.IsNotNull(selector, "selector", Component.Infrastructure, "{2ACF9518-55DD-4AAF-957E-E355790F031A}");

			var expression = (LambdaExpression) selector;
			var member = expression.Body;

			if (member.NodeType != ExpressionType.MemberAccess)
			{
				throw new InvalidOperationException();
			}

			return (PropertyInfo) ((MemberExpression) member).Member;
		}
	}

	#endregion
}
