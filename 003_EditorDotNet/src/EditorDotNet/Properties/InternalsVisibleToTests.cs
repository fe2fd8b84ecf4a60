using System.Runtime.CompilerServices;

// The tests drive the editor's internal view models (document size, zoom, menus) through their real classes.
[assembly: InternalsVisibleTo("Snagit.Tests")]
