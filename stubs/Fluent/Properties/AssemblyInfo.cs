// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;
using System.Windows.Markup;

// XAML名前空間 "urn:fluent-ribbon" を Fluent 名前空間に対応付ける
[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]

// 既定のスタイルは Themes/Generic.xaml に置く
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
