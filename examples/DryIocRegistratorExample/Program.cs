/*
 * Wires a DryIoc container through the IRegistrator abstraction and prints what it resolves,
 * showing a transient, a parameter-injected, a named singleton and a named pre-built instance side
 * by side. Greeter's string argument has no registration of its own, so it is supplied by an
 * InjectionParameter whose Name matches the constructor parameter "greeting", while its IClock
 * argument is resolved from the container.
 */
using DryIoc;
using PrideVan.ImplementationsOfRegistrationAbstractions.DryIoc.Services.Implementations;
using PrideVan.RegistrationAbstractions.Interfaces;
using PrideVan.RegistrationAbstractions.Models;
using System;
using System.Collections.Generic;

namespace DryIocRegistratorExample
{
	public interface IClock
	{
		DateTime Now { get; }
	}

	public class FixedClock : IClock
	{
		/// <summary>
		/// Every read builds the same value, so the printed greetings do not depend on when the
		/// program runs.
		/// </summary>
		public DateTime Now => new DateTime(2026, 12, 11);
	}

	public interface IGreeter
	{
		string Greet(string name);
	}

	public class Greeter : IGreeter
	{
		private readonly IClock clock;
		private readonly string greeting;

		public Greeter(IClock clock, string greeting)
		{
			this.clock = clock;
			this.greeting = greeting;
		}

		/// <summary>
		/// With greeting "Hello", Greet("Alice") gives "Hello, Alice (…)" with the clock's day
		/// written as year-month-day.
		/// </summary>
		public string Greet(string name) => $"{greeting}, {name} ({clock.Now:yyyy-MM-dd})";
	}

	public static class Program
	{
		public static void Main()
		{
			var container = new Container();
			IRegistrator registrator = new DryIocRegistrator(container);

			registrator.Register<IClock, FixedClock>();
			registrator.Register<IGreeter, Greeter>(new List<InjectionParameter> { new InjectionParameter { Name = "greeting", Value = "Hello" } });
			registrator.RegisterNamedSingleton(typeof(IGreeter), typeof(Greeter), "japanese", new List<InjectionParameter> { new InjectionParameter { Name = "greeting", Value = "Konnichiwa" } });
			// The instance is built by hand, so its FixedClock comes from new here and not from
			// the container.
			registrator.RegisterNamedInstance<IGreeter, Greeter>("evening", new Greeter(new FixedClock(), "Good evening"));

			// Prints True, because plain Register gives a new object on each resolve.
			Console.WriteLine($"new clock each time: {!ReferenceEquals(container.Resolve<IClock>(), container.Resolve<IClock>())}");
			Console.WriteLine($"unnamed: {container.Resolve<IGreeter>().Greet("Alice")}");
			Console.WriteLine($"japanese: {container.Resolve<IGreeter>("japanese").Greet("Bob")}");
			// Resolves the same name once through the generic overload and once through the Type
			// overload, so True shows both reach one shared object.
			Console.WriteLine($"japanese is a singleton: {ReferenceEquals(container.Resolve<IGreeter>("japanese"), container.Resolve(typeof(IGreeter), "japanese"))}");
			Console.WriteLine($"evening (instance): {container.Resolve<IGreeter>("evening").Greet("Carol")}");
		}
	}
}
