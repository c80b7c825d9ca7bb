/*
 * Exercises BaseEntity<T> through a Person test entity: change notices and the dirty flag, nested
 * pending of notices, deep cloning, saving and loading to a path or a default file, and how nested
 * entities and lists behave through the bindable instance versus SerializableEntity. Person is
 * serializable so that cloning and the save round trip can copy it. Wrong checks that deriving
 * from another type's base is rejected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using Xunit;

namespace Galrovel.Common.Tests
{
	[Serializable]
	public class Person : BaseEntity<Person>
	{
		public string Name { get; set; }
		public int Age { get; set; }
		public Person Child { get; set; }
		public IList<Person> Children { get; } = new List<Person>();
		public IList Others { get; } = new ArrayList();
		public IList<object> Items { get; } = new List<object>();

		/// <summary>
		/// These wrappers hand the base's Save and Load, which are reached here without
		/// qualification, to the test class.
		/// </summary>
		public static void SaveTo(Person person, string path) { Save(person, path); }
		public static Person LoadFrom(string path) { return Load(path); }
		public static void SaveToDefault(Person person) { Save(person); }
		public static Person LoadFromDefault() { return Load(); }
	}

	/// <summary>
	/// T is Person rather than Wrong, so constructing Wrong throws ArgumentException.
	/// </summary>
	public class Wrong : BaseEntity<Person> { }

	public class BaseEntityTests
	{
		/// <summary>
		/// Create, not new, so the returned person is the bindable instance.
		/// </summary>
		private static Person Make(string name, int age)
		{
			Person person = Person.Create();
			person.Name = name;
			person.Age = age;
			return person;
		}

		[Fact]
		public void ChangedValueNotifiesAndSetsDirty()
		{
			Person person = Person.Create();
			var raised = new List<PropertyChangedEventArgs>();
			person.PropertyChanged += (sender, e) =>
			{
				Assert.Same(person, sender);
				raised.Add(e);
			};

			person.Name = "Ann";
			Assert.Equal("Name", Assert.Single(raised).PropertyName);
			Assert.True(person.IsDirty);

			person.ResetDirty();
			// Writing the same value again raises no event, and after ResetDirty it leaves IsDirty
			// false.
			person.Name = "Ann";
			Assert.Single(raised);
			Assert.False(person.IsDirty);

			Assert.True(person.IsBindable);
			// SerializableEntity is the plain counterpart that is not bindable.
			Assert.False(person.SerializableEntity.IsBindable);
		}

		[Fact]
		public void PendedNotificationsNestAndStillSetDirty()
		{
			Person person = Person.Create();
			int raised = 0;
			person.PropertyChanged += (sender, e) => raised++;

			// Two pends need two resumes, and ResumeNotifyEvents returns true only on the last
			// one. Changes made while pended are not replayed: raised is still 0 after the final
			// resume, and only the next write (Age = 5) counts 1.
			person.PendNotifyEvents();
			person.PendNotifyEvents();
			person.Age = 3;
			Assert.Equal(0, raised);
			Assert.True(person.IsDirty);

			Assert.False(person.ResumeNotifyEvents());
			person.Age = 4;
			Assert.Equal(0, raised);
			Assert.True(person.ResumeNotifyEvents());
			person.Age = 5;
			Assert.Equal(1, raised);
		}

		[Fact]
		public void CloneIsADeepBindableCopy()
		{
			Person parent = Make("Ann", 40);
			parent.Child = Make("Bob", 10);

			Person clone = parent.Clone();

			Assert.True(clone.IsBindable);
			Assert.Equal("Ann", clone.Name);
			Assert.Equal("Bob", clone.Child.Name);
			// Changing the clone's child leaves the parent's child untouched, which proves the
			// copy is deep.
			clone.Child.Name = "Cid";
			clone.Age = 41;
			Assert.Equal("Bob", parent.Child.Name);
			Assert.Equal(40, parent.Age);
		}

		[Fact]
		public void SaveAndLoadRoundTrip()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, "person.setting");
			Assembly entry = Assembly.GetEntryAssembly();
			// The default file sits beside the entry assembly, named after it without extension
			// plus ".Person.setting". For example, bin/tests.dll gives bin/tests.Person.setting.
			string defaultPath = Path.Combine(Path.GetDirectoryName(entry.Location), Path.GetFileNameWithoutExtension(entry.Location)) + ".Person.setting";
			try
			{
				Person.SaveTo(Make("Ann", 40), path);
				Person loaded = Person.LoadFrom(path);
				Assert.True(loaded.IsBindable);
				Assert.Equal("Ann", loaded.Name);
				Assert.Equal(40, loaded.Age);

				Person.SaveToDefault(Make("Bob", 10));
				Assert.True(File.Exists(defaultPath));
				Assert.Equal("Bob", Person.LoadFromDefault().Name);
			}
			finally
			{
				// The default file lies outside the temp folder, so it is deleted separately.
				Directory.Delete(folder, true);
				File.Delete(defaultPath);
			}
		}

		[Fact]
		public void EntitiesAndListsThroughTheBindableEntity()
		{
			Person parent = Person.Create();
			Person child = Make("Bob", 10);

			parent.Child = child;
			// Assigning the bindable child stores a non-proxy object on the serializable side, yet
			// reading Child still gives a bindable one.
			Assert.False(RemotingServices.IsTransparentProxy(parent.SerializableEntity.Child));
			Assert.True(parent.Child.IsBindable);

			IList<Person> children = parent.Children;
			children.Add(child);
			Assert.True(children[0].IsBindable);
			Assert.True(children.Contains(child));
			Assert.Equal(0, children.IndexOf(child));
			Assert.False(RemotingServices.IsTransparentProxy(parent.SerializableEntity.Children[0]));
			// Copying the list through ICollection still yields bindable items.
			Assert.True(((Person)new ArrayList((ICollection)children)[0]).IsBindable);
			children.Remove(child);
			Assert.Empty(children);

			IList others = parent.Others;
			others.Add(child);
			Assert.True(((Person)others[0]).IsBindable);
			Assert.True(others.Contains(child));
			Assert.Equal(0, others.IndexOf(child));
			Assert.False(RemotingServices.IsTransparentProxy(parent.SerializableEntity.Others[0]));
			others.Remove(child);
			Assert.Empty(others);
			// The non-generic list accepts null and returns it unchanged.
			others.Add(null);
			Assert.Null(others[0]);

			Assert.Empty(parent.Items);
		}

		[Fact]
		public void InheritorOfAnotherTypesBaseThrows()
		{
			Assert.Throws<ArgumentException>(() => new Wrong());
		}
	}
}
