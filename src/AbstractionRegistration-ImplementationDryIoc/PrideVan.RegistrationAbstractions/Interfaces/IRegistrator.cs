using PrideVan.RegistrationAbstractions.Models;
using System;
using System.Collections.Generic;

namespace PrideVan.RegistrationAbstractions.Interfaces
{
	/// <summary>
	/// IoCコンテナへの型の登録を行うインターフェース。
	/// </summary>
	public interface IRegistrator
	{
		#region メソッド
		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void Register<TInterface, TImplementation>()
			where TImplementation : TInterface;

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void Register<TInterface, TImplementation>(ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface;

		/// <summary>
		/// 引数で与えられたインターフェースの具象インスタンスの登録を行う。
		/// </summary>
		void RegisterInstance<TInterface, TImplementation>(TImplementation implementation)
			where TImplementation : class, TInterface;

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamed<TInterface, TImplementation>(string name)
			where TImplementation : TInterface;

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamed<TInterface, TImplementation>(string name, ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface;

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamedInstance<TInterface, TImplementation>(string name, TImplementation implementation)
			where TImplementation : class, TInterface;

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void RegisterSingleton<TInterface, TImplementation>()
			where TImplementation : TInterface;

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void RegisterSingleton<TInterface, TImplementation>(ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface;

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamedSingleton<TInterface, TImplementation>(string name)
			where TImplementation : TInterface;

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamedSingleton<TInterface, TImplementation>(string name, ICollection<InjectionParameter> parameters)
			where TImplementation : TInterface;

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void Register(Type interfaceType, Type implementationType);

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void Register(Type interfaceType, Type implementationType, ICollection<InjectionParameter> parameters);

		/// <summary>
		/// 引数で与えられたインターフェースの具象インスタンスの登録を行う。
		/// </summary>
		void RegisterInstance(Type interfaceType, Type implementationType, object implementation);

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamed(Type interfaceType, Type implementationType, string name);

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamed(Type interfaceType, Type implementationType, string name, ICollection<InjectionParameter> parameters);

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamedInstance(Type interfaceType, Type implementationType, string name, object implementation);

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void RegisterSingleton(Type interfaceType, Type implementationType);

		/// <summary>
		/// 引数であたえられたインターフェースの登録を行う。
		/// </summary>
		void RegisterSingleton(Type interfaceType, Type implementationType, ICollection<InjectionParameter> parameters);

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamedSingleton(Type interfaceType, Type implementationType, string name);

		/// <summary>
		/// 引数で与えられたインターフェースと名前の登録を行う。
		/// </summary>
		void RegisterNamedSingleton(Type interfaceType, Type implementationType, string name, ICollection<InjectionParameter> parameters);
		#endregion
	}
}
