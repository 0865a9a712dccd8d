// The start: a short program that does the host's part and no more. It creates the stand-in host
// over the plug-in assembly, prints the MXI namespace schema and the palette, then builds each
// catalog item into a system model and prints its tree.
using System;
using System.Linq;
using System.Reflection;
using NationalInstruments.SourceModel;

var curator = new Curator(Assembly.Load("NationalInstruments.Mxi.SystemDesign.Plugin"));

foreach (var schema in curator.NamespaceSchemas)
{
    Console.WriteLine($"Schema {schema.NamespaceName}");
    Console.WriteLine($"  version {schema.Version}, oldest compatible {schema.OldestCompatibleVersion}, feature set \"{schema.FeatureSetName}\"");
}

foreach (var symbol in curator.Symbols)
{
    Console.WriteLine($"  symbol {symbol}: default {symbol.DefaultValue}{(symbol.IsSealed ? ", sealed" : string.Empty)}");
}

Console.WriteLine("Palette");
foreach (var entry in curator.Palette)
{
    var icons = entry.IconPaths.All(path => Curator.OpenPackUri(path) != null) ? "icons resolved" : "an icon is missing";
    Console.WriteLine($"  {entry.Weight:0.00000} {entry.DisplayName} ({entry.CatalogItemName.LocalName}), {icons}");
}

var model = curator.CreateSystemModel();
foreach (var item in curator.Catalog.OrderBy(item => item.Kind.Type.IsSubclassOf(typeof(HardwareKind))).ThenBy(item => item.Name.LocalName))
{
    Console.WriteLine($"Catalog item {item.Name.LocalName}");
    Print((SystemModelContent)model.Instantiate(item.Name, null), 1);
}

static void Print(SystemModelContent content, int depth)
{
    var values = string.Join(", ", content.SetValues.Select(value => $"{value.Key}={value.Value}"));
    Console.WriteLine($"{new string(' ', 2 * depth)}{content.Kind} \"{content.Name}\" {values}".TrimEnd());
    foreach (var child in content.Children)
    {
        Print(child, depth + 1);
    }
}
