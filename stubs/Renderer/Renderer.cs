// The game's renderer library: plain stand-in. It holds no renderer type, so the toolset's renderer start-up
// (RendererStartupHelper.RunThread) loads it, finds nothing to run, and goes on without drawing.
namespace RendererStandIn
{
}
