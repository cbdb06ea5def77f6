// DryIocコンテナのスタンドイン。
// ここで提供されるNuGetにDryIocが無いため、呼び出し側が使うメンバだけを反射で実装する。
using System;
using System.Collections.Generic;
using System.Linq;

namespace DryIoc
{
	/// <summary>
	/// IoCコンテナ。
	/// </summary>
	public interface IContainer
	{
		/// <summary>
		/// サービスの型と実装の型の登録を行う。
		/// </summary>
		void Register(Type serviceType, Type implementationType, Reuse reuse = null, Made made = null, object serviceKey = null);

		/// <summary>
		/// サービスの型とインスタンスの登録を行う。
		/// </summary>
		void UseInstance(Type serviceType, object instance, object serviceKey = null);

		/// <summary>
		/// サービスの型とキーに登録されたオブジェクトを返す。
		/// </summary>
		object Resolve(Type serviceType, object serviceKey = null);
	}

	/// <summary>
	/// IContainerの実装。
	/// </summary>
	public class Container : IContainer
	{
		#region 内部フィールド
		/// <summary>
		/// サービスの型とキーごとのオブジェクトの生成処理。
		/// </summary>
		private readonly Dictionary<(Type, object), Func<object>> factories = new Dictionary<(Type, object), Func<object>>();
		#endregion

		#region メソッド：Register(Type, Type, Reuse, Made, object)
		/// <summary>
		/// サービスの型と実装の型の登録を行う。
		/// </summary>
		public void Register(Type serviceType, Type implementationType, Reuse reuse = null, Made made = null, object serviceKey = null)
		{
			Func<object> create = () => Create(implementationType, made);
			if (reuse == Reuse.Singleton)
			{
				var singleton = new Lazy<object>(create);
				create = () => singleton.Value;
			}
			// A second registration for the same type and key silently replaces the first in this
			// stub, whereas DryIoc by default rejects a duplicate key and keeps extra unkeyed
			// registrations side by side.
			factories[(serviceType, serviceKey)] = create;
		}
		#endregion

		#region メソッド：UseInstance(Type, object, object)
		/// <summary>
		/// サービスの型とインスタンスの登録を行う。
		/// </summary>
		public void UseInstance(Type serviceType, object instance, object serviceKey = null)
		{
			factories[(serviceType, serviceKey)] = () => instance;
		}
		#endregion

		#region メソッド：Resolve(Type, object)
		/// <summary>
		/// サービスの型とキーに登録されたオブジェクトを返す。
		/// </summary>
		public object Resolve(Type serviceType, object serviceKey = null)
		{
			if (!factories.TryGetValue((serviceType, serviceKey), out var create))
			{
				// This stub throws a plain InvalidOperationException, where DryIoc throws its
				// ContainerException, which derives from InvalidOperationException.
				throw new InvalidOperationException($"Unable to resolve {serviceType} with service key {serviceKey ?? "null"}.");
			}
			return create();
		}
		#endregion

		#region 内部実装メソッド
		/// <summary>
		/// 実装の型の公開コンストラクタで、オブジェクトを生成する。
		/// </summary>
		private object Create(Type implementationType, Made made)
		{
			var constructor = implementationType.GetConstructors().Single();
			// Each value function receives an empty Request in this stub, whereas DryIoc passes a
			// request describing the service being resolved.
			var arguments = constructor.GetParameters()
				.Select(parameter => made != null && made.ParameterValues.TryGetValue(parameter.Name, out var getValue)
					? getValue(new Request())
					: Resolve(parameter.ParameterType))
				.ToArray();
			return constructor.Invoke(arguments);
		}
		#endregion
	}

	/// <summary>
	/// IContainerの型引数による登録と解決。
	/// </summary>
	public static class ContainerExtensions
	{
		#region メソッド：Register<TService, TImplementation>(IContainer, Reuse, Made, object)
		/// <summary>
		/// サービスの型と実装の型の登録を行う。
		/// </summary>
		public static void Register<TService, TImplementation>(this IContainer container, Reuse reuse = null, Made made = null, object serviceKey = null)
			where TImplementation : TService
		{
			container.Register(typeof(TService), typeof(TImplementation), reuse, made, serviceKey);
		}
		#endregion

		#region メソッド：UseInstance<TService>(IContainer, TService, object)
		/// <summary>
		/// サービスの型とインスタンスの登録を行う。
		/// </summary>
		public static void UseInstance<TService>(this IContainer container, TService instance, object serviceKey = null)
		{
			container.UseInstance(typeof(TService), instance, serviceKey);
		}
		#endregion

		#region メソッド：Resolve<TService>(IContainer, object)
		/// <summary>
		/// サービスの型とキーに登録されたオブジェクトを返す。
		/// </summary>
		public static TService Resolve<TService>(this IContainer container, object serviceKey = null)
		{
			return (TService)container.Resolve(typeof(TService), serviceKey);
		}
		#endregion
	}

	/// <summary>
	/// 登録されたオブジェクトの再利用の仕方。
	/// </summary>
	public sealed class Reuse
	{
		/// <summary>
		/// 登録ごとに一つのオブジェクトを使い回す。
		/// </summary>
		public static readonly Reuse Singleton = new Reuse();

		private Reuse()
		{
		}
	}

	/// <summary>
	/// オブジェクトの生成の仕方。
	/// </summary>
	public class Made
	{
		/// <summary>
		/// コンストラクタのパラメータの名前ごとの値の取得処理。
		/// </summary>
		internal Dictionary<string, Func<Request, object>> ParameterValues { get; } = new Dictionary<string, Func<Request, object>>();
	}

	/// <summary>
	/// コンストラクタのパラメータに与える値の指定。
	/// </summary>
	public class Parameters
	{
		#region 内部フィールド
		/// <summary>
		/// 値を与えるパラメータを集めたMade。
		/// </summary>
		private readonly Made made = new Made();
		#endregion

		#region プロパティ
		/// <summary>
		/// 値を与えるパラメータが無い指定。
		/// </summary>
		public static Parameters Of => new Parameters();
		#endregion

		#region メソッド：Name(string, Func<Request, object>)
		/// <summary>
		/// 名前で与えられたパラメータの値の取得処理を加える。
		/// </summary>
		public Parameters Name(string name, Func<Request, object> getValue)
		{
			made.ParameterValues[name] = getValue;
			return this;
		}
		#endregion

		#region 演算子：Made(Parameters)
		/// <summary>
		/// 指定をMadeに変換する。
		/// </summary>
		public static implicit operator Made(Parameters parameters)
		{
			return parameters.made;
		}
		#endregion
	}

	/// <summary>
	/// パラメータの値を取得する時の解決の要求。
	/// </summary>
	public class Request
	{
	}
}
