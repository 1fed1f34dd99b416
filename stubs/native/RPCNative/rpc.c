/* Stand-in for RPCNative's boolean query syntax check used by 013's BooleanSearchTextBox
   (the same language as the TarpanSessionsNative stand-in, from ../include/text.h). */
#include "../include/text.h"

int check_boolean_expression(const char16_t *e) { bnode *n = b_parse(e); b_free(n); return n != NULL; }
char16_t *explain_boolean_expression(const char16_t *e) { return b_explain_str(e, 0); }
char16_t *explain_boolean_expression_with_tags(const char16_t *e) { return b_explain_str(e, 1); }
