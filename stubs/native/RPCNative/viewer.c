/* Stand-in for RPCNative's viewer stream (003's ViewerStream): a viewer's own reader over an
   engine stream, here a clone of it with its own position (../include/p2c.h). NULL is success. */
#include "../include/p2c.h"

void *CreateViewerStream(p2c_stream *randomStream, void **viewerStream) { *viewerStream = p2c_stream_clone(randomStream); return NULL; }
void *DestroyViewerStream(p2c_stream *stream) { p2c_stream_free(stream); return NULL; }
