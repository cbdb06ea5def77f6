/*
 * Checks DryIocRegistrator by registering through its IRegistrator methods into a fresh DryIoc
 * container and then asserting on what that container resolves. Every container is built by
 * Registered, which first registers Dependency so that constructor parameters of that type can be
 * resolved without an injection value. Generic and Type-based overloads are run through the same
 * assertions by looping over arrays of registration delegates, each delegate getting its own
 * container.
 */
using DryIoc;
using PrideVan.ImplementationsOfRegistrationAbstractions.DryIoc.Services.Implementations;
using PrideVan.RegistrationAbstractions.Interfaces;
using PrideVan.RegistrationAbstractions.Models;
using System;
using System.Collections.Generic;
using Xunit;

namespace PrideVan.ImplementationsOfRegistrationAbstractions.DryIoc.Tests.Services.Implementations
{
	/// <summary>
	/// DryIocRegistratorのテスト。
	/// </summary>
	public class DryIocRegistratorTests
	{
		#region テスト用の型
		public interface IService
		{
		}

		public class Dependency
		{
		}

		public class Service : IService
		{
			/// <summary>
			/// The only constructor takes a Dependency, so a non-null Dependency after resolving
			/// proves the container filled a parameter the test never supplied.
			/// </summary>
			public Service(Dependency dependency) => Dependency = dependency;

			public Dependency Dependency { get; }
		}

		public class OtherService : IService
		{
		}

		public class ParameterizedService : IService
		{
			/// <summary>
			/// Text and Number have no registrations and can only come from InjectionParameters
			/// matched by name; Dependency sits between them, so the test also shows that unmatched
			/// parameters still resolve from the container and that matching is by name rather than
			/// position.
			/// </summary>
			public ParameterizedService(string text, Dependency dependency, int number)
			{
				Text = text;
				Dependency = dependency;
				Number = number;
			}

			public string Text { get; }

			public Dependency Dependency { get; }

			public int Number { get; }
		}
		#endregion

		#region 内部実装メソッド
		/// <summary>
		/// Dependencyを登録したコンテナに、DryIocRegistratorを通して登録を行う。
		/// </summary>
		private static Container Registered(Action<IRegistrator> register)
		{
			var container = new Container();
			// Registered before the registrator runs, so each test only registers its own
			// services.
			container.Register<Dependency, Dependency>();
			register(new DryIocRegistrator(container));
			return container;
		}
		#endregion

		[Fact]
		public void Constructor_RefusesNullContainer()
		{
			Assert.Throws<ArgumentNullException>(() => new DryIocRegistrator(null));
		}

		[Fact]
		public void Register_ResolvesNewObjectWithItsDependencies()
		{
			// Each delegate gets a new container, so the generic and Type overloads cannot see
			// each other's registrations.
			foreach (var register in new Action<IRegistrator>[]
			{
				registrator => registrator.Register<IService, Service>(),
				registrator => registrator.Register(typeof(IService), typeof(Service)),
			})
			{
				var container = Registered(register);
				var service = Assert.IsType<Service>(container.Resolve<IService>());
				Assert.NotNull(service.Dependency);
				// A second resolve giving a different object shows plain Register is transient.
				Assert.NotSame(service, container.Resolve<IService>());
			}
		}

		[Fact]
		public void RegisterWithParameters_InjectsNamedValuesAndResolvesTheRest()
		{
			var parameters = new List<InjectionParameter>
			{
				new InjectionParameter { Name = "text", Value = "hello" },
				new InjectionParameter { Name = "number", Value = 3 },
			};
			// A null name resolves the unnamed registration; "a" must match the name each named
			// delegate registers under.
			foreach (var (name, register) in new (string, Action<IRegistrator>)[]
			{
				(null, registrator => registrator.Register<IService, ParameterizedService>(parameters)),
				(null, registrator => registrator.Register(typeof(IService), typeof(ParameterizedService), parameters)),
				("a", registrator => registrator.RegisterNamed<IService, ParameterizedService>("a", parameters)),
				("a", registrator => registrator.RegisterNamed(typeof(IService), typeof(ParameterizedService), "a", parameters)),
				(null, registrator => registrator.RegisterSingleton<IService, ParameterizedService>(parameters)),
				(null, registrator => registrator.RegisterSingleton(typeof(IService), typeof(ParameterizedService), parameters)),
				("a", registrator => registrator.RegisterNamedSingleton<IService, ParameterizedService>("a", parameters)),
				("a", registrator => registrator.RegisterNamedSingleton(typeof(IService), typeof(ParameterizedService), "a", parameters)),
			})
			{
				var service = Assert.IsType<ParameterizedService>(Registered(register).Resolve<IService>(name));
				Assert.Equal("hello", service.Text);
				// The parameter carries a boxed int 3, so equality here shows the value reaches
				// the int constructor parameter unchanged.
				Assert.Equal(3, service.Number);
				Assert.NotNull(service.Dependency);
			}
		}

		[Fact]
		public void RegisterInstance_ResolvesThatVeryObject()
		{
			var generic = new OtherService();
			var typed = new Service(new Dependency());
			var container = Registered(registrator =>
			{
				registrator.RegisterInstance<IService, OtherService>(generic);
				// Registered under the concrete Service type, so it is resolved by typeof(Service)
				// and does not clash with the IService registration above.
				registrator.RegisterInstance(typeof(Service), typeof(Service), typed);
			});
			Assert.Same(generic, container.Resolve<IService>());
			Assert.Same(typed, container.Resolve(typeof(Service)));
		}

		[Fact]
		public void RegisterNamed_ResolvesEachNameApartFromTheOthers()
		{
			var generic = new OtherService();
			var typed = new OtherService();
			var container = Registered(registrator =>
			{
				registrator.Register<IService, OtherService>();
				registrator.RegisterNamed<IService, Service>("named");
				registrator.RegisterNamed(typeof(IService), typeof(Service), "typed");
				registrator.RegisterNamedInstance<IService, OtherService>("instance", generic);
				registrator.RegisterNamedInstance(typeof(IService), typeof(OtherService), "typedInstance", typed);
				registrator.RegisterNamedSingleton<IService, Service>("singleton");
				registrator.RegisterNamedSingleton(typeof(IService), typeof(Service), "typedSingleton");
			});
			// The unnamed registration still resolves to OtherService, so none of the named
			// registrations replace the default one.
			Assert.IsType<OtherService>(container.Resolve<IService>());
			Assert.IsType<Service>(container.Resolve<IService>("named"));
			Assert.IsType<Service>(container.Resolve(typeof(IService), "typed"));
			Assert.Same(generic, container.Resolve<IService>("instance"));
			Assert.Same(typed, container.Resolve<IService>("typedInstance"));
			Assert.IsType<Service>(container.Resolve<IService>("singleton"));
			Assert.IsType<Service>(container.Resolve(typeof(IService), "typedSingleton"));
			// ThrowsAny also accepts exceptions derived from InvalidOperationException; "never"
			// was not registered under any name.
			Assert.ThrowsAny<InvalidOperationException>(() => container.Resolve<IService>("never"));
		}

		[Fact]
		public void RegisterSingleton_ResolvesOneObjectForEachRegistration()
		{
			foreach (var register in new Action<IRegistrator>[]
			{
				registrator => registrator.RegisterSingleton<IService, Service>(),
				registrator => registrator.RegisterSingleton(typeof(IService), typeof(Service)),
			})
			{
				var container = Registered(register);
				Assert.Same(container.Resolve<IService>(), container.Resolve<IService>());
			}
			var named = Registered(registrator =>
			{
				registrator.RegisterNamedSingleton<IService, Service>("a");
				registrator.RegisterNamedSingleton(typeof(IService), typeof(Service), "b");
			});
			Assert.Same(named.Resolve<IService>("a"), named.Resolve<IService>("a"));
			Assert.Same(named.Resolve<IService>("b"), named.Resolve<IService>("b"));
			// Two named singletons of the same types give different objects, so reuse is per
			// registration and not per type.
			Assert.NotSame(named.Resolve<IService>("a"), named.Resolve<IService>("b"));
		}
	}
}
