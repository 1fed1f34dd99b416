<?xml version="1.0" encoding="utf-8"?>
<!-- The search result report as tab separated text: the searched data, then a line per hit:
     the result's text and link, the hit's string, and the text before, found and after. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="headerBgColor"/>
  <xsl:param name="bookmarkBgColor"/>

  <xsl:template match="/">
    <xsl:value-of select="*/DataToSearch" disable-output-escaping="yes"/>
    <xsl:text>&#13;&#10;</xsl:text>
    <xsl:for-each select="*/Results/Result">
      <xsl:variable name="result" select="."/>
      <xsl:for-each select="Hits/Hit/SingleHits/SingleHit">
        <xsl:value-of select="$result/Text" disable-output-escaping="yes"/><xsl:text>&#9;</xsl:text>
        <xsl:value-of select="$result/LinkText" disable-output-escaping="yes"/><xsl:text>&#9;</xsl:text>
        <xsl:value-of select="../../MainString" disable-output-escaping="yes"/><xsl:text>&#9;</xsl:text>
        <xsl:value-of select="TextBefore" disable-output-escaping="yes"/><xsl:text>&#9;</xsl:text>
        <xsl:value-of select="FoundText" disable-output-escaping="yes"/><xsl:text>&#9;</xsl:text>
        <xsl:value-of select="TextAfter" disable-output-escaping="yes"/><xsl:text>&#13;&#10;</xsl:text>
      </xsl:for-each>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
