/*
 * Adapts registration calls to a DryIoc container that is handed in at construction, so that each
 * public method makes exactly one registration call on that container. The methods come in a
 * generic form and a Type-based form. They vary in three ways: a plain, keyed (the name becomes
 * the DryIoc serviceKey) or ready-made instance registration; the container's default reuse or
 * singleton reuse; and an optional collection of parameter values given by name. Every overload
 * that takes parameters sends them through BuildMadeFromParameters, which builds a DryIoc Made
 * that feeds those values to the matching constructor parameters. The container is the only state,
 * and all calls share it. This class only registers services and never resolves them.
 */
using DryIoc;
using PrideVan.RegistrationAbstractions.Interfaces;
using PrideVan.RegistrationAbstractions.Models;
using System;
using System.Collections.Generic;

namespace PrideVan.ImplementationsOfRegistrationAbstractions.DryIoc.Services.Implementations
{
	/// <summary>
	/// IRegistratorのDryIocのための実装。
	/// </summary>
	public class DryIocRegistrator : IRegistrator
	{
		#region 内部フィールド
		/// <summary>
		/// DryIoc.Container。
		/// IoCコンテナ。
		/// </summary>
		private readonly global::DryIoc.IContainer container;
		#endregion

		#region コンストラクタ：DryIocRegistrator(DryIoc.IContainer)
		/// <summary>
		/// インスタンスの初期化を行う。
		/// </summary>
		/// <param name="container">IoCコンテナ。</param>
		public DryIocRegistrator(global::DryIoc.IContainer container)
		{
			// A null container is rejected here. As a result, every method below can call
			// container without a check.
			this.container = container ?? throw new ArgumentNullException(nameof(container));
		}
		#endregion

		#region 内部実装メソッド
		/// <summary>
		/// Folds the injection parameters into one DryIoc parameter selector, adding one rule for
		/// each parameter, matched by parameter name. The selector is converted implicitly to Made
		/// on return. A null collection throws when the foreach starts. An empty collection gives
		/// back Parameters.Of unchanged, so all constructor parameters are resolved the usual way.
		/// </summary>
		protected Made BuildMadeFromParameters(ICollection<InjectionParameter> parameters)
		{
			// Parameters.Of is the starting selector. Each Name call below returns a new selector
			// that extends the previous one, so the result has to be reassigned on every pass.
			var compiledParameters = Parameters.Of;
			foreach (InjectionParameter parameter in parameters)
			{
				// For example, parameters {("timeout", 30), ("host", "db")} give
				// Parameters.Of.Name("timeout", …).Name("host", …). Each foreach iteration has its
				// own parameter variable, so each lambda returns its own value. Value is read when
				// DryIoc calls the lambda during resolution, not at this point.
				compiledParameters = compiledParameters.Name(parameter.Name, (request => parameter.Value));
			}
			return compiledParameters;
		}
		#endregion

		#region メソッド：Register<TInterface, TImplementation>()
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装の型。</typeparam>
		public void Register<TInterface, TImplementation>()
			where TImplementation : TInterface
		{
			// No reuse is passed, so the container's default reuse rule decides how long the
			// resolved objects live.
			container.Register<TInterface, TImplementation>();
		}
		#endregion

		#region メソッド：Register<TInterface, TImplementation>(ICollection<InjectionParameter>)
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装の型。</typeparam>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void Register<TInterface, TImplementation>(ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface
		{
			// The same as the parameterless overload, except that the constructor parameters named
			// in the collection take the given values instead of being resolved from the
			// container.
			container.Register<TInterface, TImplementation>(made: BuildMadeFromParameters(parameters));
		}
		#endregion

		#region メソッド：RegisterInstance<TInterface, TImplementation>(TImplementation)
		/// <summary>
		/// 引数で与えられたインターフェースの具象インスタンスの登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装のインスタンスの型。</typeparam>
		/// <param name="implementation">インターフェースの実装のインスタンス。</param>
		public void RegisterInstance<TInterface, TImplementation>(TImplementation implementation)
			where TImplementation : class, TInterface
		{
			// Registers the existing object under TInterface, so resolving TInterface returns this
			// same object. TImplementation only serves the compile-time check that the object fits
			// TInterface.
			container.UseInstance<TInterface>(implementation);
		}
		#endregion

		#region メソッド：RegisterNamed<TInterface, TImplementation>(string)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装のインスタンスの型。</typeparam>
		/// <param name="name">登録する名前。</param>
		public void RegisterNamed<TInterface, TImplementation>(string name)
			where TImplementation : TInterface
		{
			// The name becomes the DryIoc serviceKey. This registration is therefore resolved by
			// that key and is kept apart from any unkeyed registration of TInterface.
			container.Register<TInterface, TImplementation>(serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterNamed<TInterface, TImplementation>(string, ICollection<InjectionParameter>)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装のインスタンスの型。</typeparam>
		/// <param name="name">登録する名前。</param>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void RegisterNamed<TInterface, TImplementation>(string name, ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface
		{
			// Combines the named-parameter Made with a serviceKey, so the given values apply only
			// when this keyed registration is resolved.
			container.Register<TInterface, TImplementation>(made: BuildMadeFromParameters(parameters)
															, serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterNamedInstance<TInterface, TImplementation>(string, TImplementation)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装のインスタンスの型。</typeparam>
		/// <param name="name">登録する名前。</param>
		/// <param name="implementation">インターフェースの実装のインスタンス。</param>
		public void RegisterNamedInstance<TInterface, TImplementation>(string name, TImplementation implementation)
			where TImplementation : class, TInterface
		{
			// The keyed form of RegisterInstance: the same object comes back only when TInterface
			// is resolved with this key.
			container.UseInstance<TInterface>(implementation, serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterSingleton<TInterface, TImplementation>()
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装の型。</typeparam>
		public void RegisterSingleton<TInterface, TImplementation>()
			where TImplementation : TInterface
		{
			// Reuse.Singleton makes the container build TImplementation once and hand out that one
			// object on every later resolve.
			container.Register<TInterface, TImplementation>(Reuse.Singleton);
		}
		#endregion

		#region メソッド：RegisterSingleton<TInterface, TImplementation>(ICollection<InjectionParameter>)
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装の型。</typeparam>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void RegisterSingleton<TInterface, TImplementation>(ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface
		{
			// Because of singleton reuse, the parameter lambdas are used when the single instance
			// is first built.
			container.Register<TInterface, TImplementation>(reuse: Reuse.Singleton
															, made: BuildMadeFromParameters(parameters));
		}
		#endregion

		#region メソッド：RegisterNamedSingleton<TInterface, TImplementation>(string)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装のインスタンスの型。</typeparam>
		/// <param name="name">登録する名前。</param>
		public void RegisterNamedSingleton<TInterface, TImplementation>(string name)
			where TImplementation : TInterface
		{
			// Singleton reuse together with a service key: there is one shared instance for this
			// key, separate from any other registration of TInterface.
			container.Register<TInterface, TImplementation>(reuse: Reuse.Singleton
															, serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterNamedSingleton<TInterface, TImplementation>(string, ICollection<InjectionParameter>)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <typeparam name="TInterface">インターフェースの型。</typeparam>
		/// <typeparam name="TImplementation">インターフェースに対応する実装のインスタンスの型。</typeparam>
		/// <param name="name">登録する名前。</param>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void RegisterNamedSingleton<TInterface, TImplementation>(string name, ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface
		{
			// Uses all three options at once: singleton reuse, named constructor values and a
			// service key. This overload is the broadest of the generic ones.
			container.Register<TInterface, TImplementation>(reuse: Reuse.Singleton
															, made: BuildMadeFromParameters(parameters)
															, serviceKey: name);
		}
		#endregion

		#region メソッド：Register(Type, Type)
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装の型。</param>
		public void Register(Type interfaceType, Type implementationType)
		{
			// The non-generic counterpart of Register<TInterface, TImplementation>(). Here the
			// compiler does not check that implementationType fits interfaceType, as the generic
			// constraint does.
			container.Register(interfaceType, implementationType);
		}
		#endregion

		#region メソッド：Register(Type, Type, ICollection<InjectionParameter>)
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装の型。</param>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void Register(Type interfaceType, Type implementationType, ICollection<InjectionParameter> parameters)
		{
			// Parameters are turned into a Made in the same way as in the generic overloads, so
			// named values behave the same here.
			container.Register(interfaceType, implementationType, made: BuildMadeFromParameters(parameters));
		}
		#endregion

		#region メソッド：RegisterInstance(Type, Type, object)
		/// <summary>
		/// 引数で与えられたインターフェースの具象インスタンスの登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装のインスタンスの型。</param>
		/// <param name="implementation">インターフェースの実装のインスタンス。</param>
		public void RegisterInstance(Type interfaceType, Type implementationType, object implementation)
		{
			// The object is registered under interfaceType alone, so it is this exact object that
			// comes back when interfaceType is resolved.
			container.UseInstance(interfaceType, implementation);
		}
		#endregion

		#region メソッド：RegisterNamed(Type, Type, string)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装のインスタンスの型。</param>
		/// <param name="name">登録する名前。</param>
		public void RegisterNamed(Type interfaceType, Type implementationType, string name)
		{
			// The name is passed as the serviceKey, so resolving needs interfaceType together with
			// this key.
			container.Register(interfaceType, implementationType, serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterNamed(Type, Type, string, ICollection<InjectionParameter>)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装のインスタンスの型。</param>
		/// <param name="name">登録する名前。</param>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void RegisterNamed(Type interfaceType, Type implementationType, string name, ICollection<InjectionParameter> parameters)
		{
			// Keyed registration with named constructor values, the Type-based match of
			// RegisterNamed<TInterface, TImplementation>(string, ICollection).
			container.Register(interfaceType, implementationType, made: BuildMadeFromParameters(parameters), serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterNamedInstance(Type, Type, string, object)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装のインスタンスの型。</param>
		/// <param name="name">登録する名前。</param>
		/// <param name="implementation">インターフェースの実装のインスタンス。</param>
		public void RegisterNamedInstance(Type interfaceType, Type implementationType, string name, object implementation)
		{
			// Keyed instance registration by Type: the object comes back only when interfaceType
			// is resolved with this key.
			container.UseInstance(interfaceType, implementation, serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterSingleton(Type, Type)
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装の型。</param>
		public void RegisterSingleton(Type interfaceType, Type implementationType)
		{
			// Reuse.Singleton is passed by position as the reuse argument, matching the generic
			// RegisterSingleton.
			container.Register(interfaceType, implementationType, Reuse.Singleton);
		}
		#endregion

		#region メソッド：RegisterSingleton(Type, Type, ICollection<InjectionParameter>)
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装の型。</param>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void RegisterSingleton(Type interfaceType, Type implementationType, ICollection<InjectionParameter> parameters)
		{
			// Singleton reuse with named constructor values. The values are supplied when the
			// single instance is first built.
			container.Register(interfaceType, implementationType, reuse: Reuse.Singleton, made: BuildMadeFromParameters(parameters));
		}
		#endregion

		#region メソッド：RegisterNamedSingleton(Type, Type, string)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装のインスタンスの型。</param>
		/// <param name="name">登録する名前。</param>
		public void RegisterNamedSingleton(Type interfaceType, Type implementationType, string name)
		{
			// One shared instance for each key, registered through Types rather than generic
			// arguments.
			container.Register(interfaceType, implementationType, reuse: Reuse.Singleton, serviceKey: name);
		}
		#endregion

		#region メソッド：RegisterNamedSingleton(Type, Type, string, ICollection<InjectionParameter>)
		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		/// <param name="interfaceType">インターフェースの型。</param>
		/// <param name="implementationType">インターフェースに対応する実装のインスタンスの型。</param>
		/// <param name="name">登録する名前。</param>
		/// <param name="parameters">インジェクションするパラメータ。</param>
		public void RegisterNamedSingleton(Type interfaceType, Type implementationType, string name, ICollection<InjectionParameter> parameters)
		{
			// The Type-based form that combines singleton reuse, the Made built from the
			// parameters and the service key in one registration.
			container.Register(interfaceType, implementationType, reuse: Reuse.Singleton, made: BuildMadeFromParameters(parameters), serviceKey: name);
		}
		#endregion
	}
}
