// The namespace the shared stage files import with `using`; it holds no types of its own.
namespace ClientCommon { }
