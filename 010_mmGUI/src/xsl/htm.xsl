<?xml version="1.0" encoding="utf-8"?>
<!-- Storage log export as HTML: a table with a header row of column names and one row per record. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/root">
    <html>
      <head><title>Storage Log</title></head>
      <body>
        <table border="1" cellspacing="0" cellpadding="2">
          <tr><xsl:for-each select="headers/header"><th><xsl:value-of select="@name"/></th></xsl:for-each></tr>
          <xsl:for-each select="data/record">
            <tr><xsl:for-each select="@*"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
