<?xml version="1.0" encoding="utf-8"?>
<!-- The grid export (GridExport's list of rows, the first its headers) as tab separated text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="headerBgColor"/>
  <xsl:param name="bookmarkBgColor"/>

  <xsl:template match="/">
    <xsl:for-each select="*/*">
      <xsl:for-each select="*">
        <xsl:if test="position() &gt; 1"><xsl:text>&#9;</xsl:text></xsl:if>
        <xsl:value-of select="." disable-output-escaping="yes"/>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
