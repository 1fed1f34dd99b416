<?xml version="1.0" encoding="utf-8"?>
<!-- Storage log export as text: one tab-separated line of column names, then one line per record. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:template match="/root">
    <xsl:for-each select="headers/header">
      <xsl:value-of select="@name"/>
      <xsl:if test="position() != last()"><xsl:text>&#9;</xsl:text></xsl:if>
    </xsl:for-each>
    <xsl:text>&#13;&#10;</xsl:text>
    <xsl:for-each select="data/record">
      <xsl:for-each select="@*">
        <xsl:value-of select="."/>
        <xsl:if test="position() != last()"><xsl:text>&#9;</xsl:text></xsl:if>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
