using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Text.RegularExpressions;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// WPF does not run here, so the views' XAML is read as text: the names that the screens bind
    /// on the view model must be members of MainWindowVM.
    /// </summary>
    public class ViewBindingTests
    {
        private static string SourceFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "EvveLia")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "EvveLia", "src");
        }

        /// <summary>
        /// The view model's property names, read from EvveLia.exe's metadata: its WPF types do not
        /// load under Mono.
        /// </summary>
        private static HashSet<string> ViewModelProperties()
        {
            using (var pe = new PEReader(File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvveLia.exe"))))
            {
                var reader = pe.GetMetadataReader();
                var type = reader.TypeDefinitions.Select(reader.GetTypeDefinition)
                    .Single(t => reader.GetString(t.Name) == "MainWindowVM");
                return new HashSet<string>(type.GetProperties().Select(p => reader.GetString(reader.GetPropertyDefinition(p).Name)));
            }
        }

        [Fact]
        public void ViewModelBindingsNameItsMembers()
        {
            var properties = ViewModelProperties();
            var files = Directory.GetFiles(SourceFolder(), "*.xaml", SearchOption.AllDirectories);
            int bound = 0;
            foreach (var file in files)
            {
                string xaml = File.ReadAllText(file);
                // Popups whose DataContext is a product or article reach the view model this way.
                foreach (Match m in Regex.Matches(xaml, @"\{Binding Main\.(\w+),[^}]*Source=\{x:Static vm:ViewModelLocator\.Instance\}"))
                {
                    Assert.True(properties.Contains(m.Groups[1].Value), file + " binds " + m.Groups[1].Value);
                    bound++;
                }
            }

            // These views inherit the view model as DataContext.
            foreach (var name in new[] { "MainWindow.xaml", Path.Combine("View", "ProductsView.xaml"), Path.Combine("View", "RegisterView.xaml") })
            {
                string xaml = File.ReadAllText(Path.Combine(SourceFolder(), name));
                foreach (Match m in Regex.Matches(xaml, @"(Command|SelectProduct|ItemsSource|SelectedItem|Source|Content|Visibility)=""\{Binding (\w+)[,}]"))
                {
                    if (m.Groups[1].Value == "Content" && m.Groups[2].Value == "Title") continue;
                    Assert.True(properties.Contains(m.Groups[2].Value), name + " binds " + m.Groups[2].Value);
                    bound++;
                }
            }
            Assert.True(bound > 10);
        }
    }
}
