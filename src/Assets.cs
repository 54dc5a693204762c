// The namespace that 14 scripts import; it holds nothing of its own.
namespace Assets { }
